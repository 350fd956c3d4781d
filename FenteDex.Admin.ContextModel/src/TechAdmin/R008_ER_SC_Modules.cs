/*
 * Entity class for R008_ER_SC_Modules, shaped by R008Configuration, where the two IDs and the two
 * strings form the key. It also has navigation properties to C003_EntidadesDeRelacionamentos and
 * C006_SoftwaresComercializados.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R008_ER_SC_Modules
    {
        #region Propriedades

        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public string R008_Descricao { get; set; }
        public string R008_Versao { get; set; }
        public string R008_Estacao { get; set; }
        public bool R008_IsDesativado { get; set; }
        /// <summary>
        /// Nullable because R008Configuration marks both timestamps as optional.
        /// </summary>
        public DateTime? R008_LastUpdInfo { get; set; }
        public DateTime? R008_UltimaComunicacao { get; set; }
        public string R008_Produto { get; set; }
        /// <summary>
        /// Generated by the database and not part of the key, so it is zero on an instance that has
        /// not been saved.
        /// </summary>
        public int R008_Id { get; set; }
        public string R008_ConfigServiceBase64 { get; set; }

        #endregion

        #region Relacionamentos

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }

        #endregion
    }
}
