/*
 * Plain entity class for the S003_WSLicenseAuditoria table; S003Configuration supplies its column
 * mapping.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S003_WSLicenseAuditoria
    {
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public int R007_ID { get; set; }
        public DateTime S003_DataHora_Movimento { get; set; }
        public string S003_Historico { get; set; }
        public int S003_ID { get; set; }
        public bool S003_IsError { get; set; }

        /// <summary>
        /// Because this property is virtual, EF can lazy-load it through a proxy when proxies are
        /// enabled.
        /// </summary>
        public virtual R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes { get; set; }
    }
}
