/*
 * Carries one C013_WSSugestoes row: three integer id fields, four DateTime fields of which three
 * are nullable, text fields, and navigation properties to the related entities.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    
    public class C013_WSSugestoes
    {
        public C013_WSSugestoes()
        {

        }

        public int C003_ID_Cliente { get; set; }
        public int C003_ID_Funcionario { get; set; }
        public int C006_ID { get; set; }
        public Nullable<System.DateTime> C013_DataHora_Implementacao { get; set; }
        public Nullable<System.DateTime> C013_DataHora_Rejeicao { get; set; }
        public System.DateTime C013_DataHora_Reportado { get; set; }
        public Nullable<System.DateTime> C013_DataHora_Retorno { get; set; }
        public int C013_ID { get; set; }
        public string C013_NomeDoContato { get; set; }
        public string C013_Resposta { get; set; }
        public string C013_Sugestao { get; set; }
        public string C013_VersaoDoProdutoUtilizado { get; set; }
    
        /// <summary>
        /// These two navigation properties have the same type, C003_EntidadesDeRelacionamentos, and
        /// sit beside the two C003 id fields. Being virtual, they can be loaded lazily by Entity
        /// Framework proxies when that is enabled.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Cliente { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Funcionario { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }
    }
}
