/*
 * Entity record for a login: S001_NomeDeUsuario, S001_Senha, an optional hint, and administrator
 * and disabled flags. It links to permission rows, audit entries, a Funcionarios row and group
 * membership rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S001_LoginInfo
    {
        public S001_LoginInfo()
        {
            // Only the S005, S006 and S007 collections are created here. R024_Grupo and
            // R024_Membro start null on a new instance, so adding to them before they are assigned
            // or loaded throws.
            this.S005_PermissoesParaRecursos = new HashSet<S005_PermissoesParaRecursos>();
            this.S006_PermissoesParaModulos = new HashSet<S006_PermissoesParaModulos>();
            this.S007_Auditoria = new HashSet<S007_Auditoria>();
        }

        [StringLength(6)]
        public string Código { get; set; }
        public int S001_ID { get; set; }
        public bool S001_IsAdministrador { get; set; }
        public bool S001_IsDesativado { get; set; }
        [Required, StringLength(20)]
        public string S001_NomeDeUsuario { get; set; }
        [Required, StringLength(30)]
        public string S001_Senha { get; set; }
        [StringLength(100)]
        public string S001_LembreteDeSenha { get; set; }

        public virtual Funcionarios Funcionarios { get; set; }
        public virtual ICollection<S005_PermissoesParaRecursos> S005_PermissoesParaRecursos { get; set; }
        public virtual ICollection<S006_PermissoesParaModulos> S006_PermissoesParaModulos { get; set; }
        public virtual ICollection<S007_Auditoria> S007_Auditoria { get; set; }
        /// <summary>
        /// These are two relationships to the same R024_S001Grupo type. Each must be paired in the
        /// mapping with one of that class's two S001_LoginInfo navigations, the group side or the
        /// member side.
        /// </summary>
        public virtual ICollection<R024_S001Grupo> R024_Grupo { get; set; }
        public virtual ICollection<R024_S001Grupo> R024_Membro { get; set; }
    }
}
