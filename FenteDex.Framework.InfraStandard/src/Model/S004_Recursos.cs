/*
 * Entity record for a resource that belongs to one module, named by S003_ID and reached through
 * S003_Modulos. The constructor creates empty collections for its permission rows and audit rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S004_Recursos
    {
        public S004_Recursos()
        {
            this.S005_PermissoesParaRecursos = new HashSet<S005_PermissoesParaRecursos>();
            this.S007_Auditoria = new HashSet<S007_Auditoria>();
        }

        public int S003_ID { get; set; }
        public int S004_ChildID { get; set; }
        [Required, StringLength(200)]
        public string S004_Descricao { get; set; }
        public int S004_ID { get; set; }
        [Required, StringLength(200)]
        public string S004_Rotulo { get; set; }
        /// <summary>
        /// Optional and limited to 50 characters, unlike the required 200-character description and
        /// label.
        /// </summary>
        [StringLength(50)]
        public string Icone { get; set; }

        public virtual S003_Modulos S003_Modulos { get; set; }
        public virtual ICollection<S005_PermissoesParaRecursos> S005_PermissoesParaRecursos { get; set; }
        public virtual ICollection<S007_Auditoria> S007_Auditoria { get; set; }
    }
}
