/*
 * Entity class for an audit entry. It records the workstation's address, computer name and user
 * name, a history text and origin, three insert, update and delete flags, and a server timestamp.
 * It links to a C003_EntidadesDeRelacionamentos row and, optionally, to a C045_RecursosTechAdmin
 * row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S002_Auditoria
    {
        #region Propriedades

        public int C003_ID { get; set; }
        /// <summary>
        /// Nullable, so an entry need not reference a C045_RecursosTechAdmin row, and that
        /// navigation property may be null.
        /// </summary>
        public Guid? C045_ID { get; set; }
        public string S002_Estacao_EnderecoIP { get; set; }
        public string S002_Estacao_NomeComputador { get; set; }
        public string S002_Estacao_NomeUsuario { get; set; }
        public string S002_Historico { get; set; }
        public int S002_ID { get; set; }
        /// <summary>
        /// These are three separate flags, so nothing in this class stops more than one, or none,
        /// from being true.
        /// </summary>
        public bool S002_IsAlteracao { get; set; }
        public bool S002_IsExclusao { get; set; }
        public bool S002_IsInsercao { get; set; }
        public string S002_Origem { get; set; }
        public DateTime S002_Servidor_DataHora { get; set; }

        #endregion

        #region Relacionamentos

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C045_RecursosTechAdmin C045_RecursosTechAdmin { get; set; }

        #endregion
    }
}
