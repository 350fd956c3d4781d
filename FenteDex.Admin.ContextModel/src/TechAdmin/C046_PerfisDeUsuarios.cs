using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    /// <summary>
    /// User profile (group) with admin and deactivated flags. Logins in C009 may reference it
    /// optionally; R019 rows require it.
    /// </summary>
    public class C046_PerfisDeUsuarios
    {
        #region Propriedades construtoras
        /// <summary>
        /// Collections start empty so new profiles can take children without null checks.
        /// </summary>
        public C046_PerfisDeUsuarios()
        {
            this.C009_SobreLogin_Filhos = new HashSet<C009_SobreLogin>();
            this.R019_C046xC045_Filhos = new HashSet<R019_C046xC045>();
        }
        #endregion

        #region Propriedades de estancia

        /// <summary>
        /// ID do perfil
        /// </summary>
        public int C046_ID { get; set; }

        /// <summary>
        /// Diz se o grupo é de Administrador
        /// </summary>
        public bool C046_IsAdministrador { get; set; }

        /// <summary>
        /// Diz se esse grupo de usuário foi desativado ou não
        /// </summary>
        public bool C046_IsDesativado { get; set; }

        /// <summary>
        /// Nome do perfil de usuário
        /// </summary>
        public string C046_Nome { get; set; }

        #endregion

        #region Relacionamentos
        public virtual ICollection<C009_SobreLogin> C009_SobreLogin_Filhos { get; set; }
        public virtual ICollection<R019_C046xC045> R019_C046xC045_Filhos { get; set; }
        #endregion
        /// <summary>
        /// Shows the profile name, which is required and at most 100 characters.
        /// </summary>
        public override string ToString()
        {
            return this.C046_Nome;
        }
    }
}
