using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    /// <summary>
    /// Menu or flag resource arranged as a tree: C042_RecursoId points to the parent row, and null
    /// marks a top-level resource.
    /// </summary>
    public class C042_RecursosTPPlus
    {
        #region Propriedades construtoras
        /// <summary>
        /// Collections start empty so callers can add children, titles and links on a new instance
        /// without null checks.
        /// </summary>
        public C042_RecursosTPPlus()
        {
            // Holds the rows whose C042_RecursoId equals this C042_Id.
            this.C042_RecursosTpPlusFilhos = new HashSet<C042_RecursosTPPlus>();
            this.C043_RecursoLocalizadoTPPlus = new HashSet<C043_RecursoLocalizadoTPPlus>();
            this.R016_C042XAX001 = new HashSet<R016_C042xAX001>();
        }
        #endregion

        #region Propriedades de estância
        
        /// <summary>
        /// Id do recurso
        /// </summary>
        public Guid C042_Id { get; set; }

        /// <summary>
        /// Id do Recurso Pai
        /// </summary>
        public Guid? C042_RecursoId { get; set; }

        /// <summary>
        /// Ícone do recurso
        /// </summary>
        public string C042_Icone { get; set; }

        /// <summary>
        /// Url do recurso
        /// </summary>
        public string C042_Url { get; set; }

        /// <summary>
        /// <pre>
        /// Tipo:
        ///  1-Menu
        ///  2-Flag
        /// </pre>
        /// </summary>
        public int C042_Tipo { get; set; }

        /// <summary>
        /// Ordem de exibição do recurso
        /// </summary>
        public int C042_Ordem { get; set; }

        /// <summary>
        /// Indica se é permitido o login secundário em uma estação que esteja sendo utilizada por outro usuário
        /// </summary>
        public bool C042_PermiteLoginSecundario { get; set; }

        /// <summary>
        /// Indica se o recurso é exclusivo do TPPlus Desktop
        /// </summary>
        public bool C042_SomenteElectron { get; set; }

        /// <summary>
        /// Indica se o recurso está disponível apenas para o usuário Root
        /// </summary>
        public bool C042_SomenteUsuarioRoot { get; set; }

        /// <summary>
        /// Indica se o recurso está em desenvolvimento
        /// </summary>
        public bool C042_IsEmDesenvolvimento { get; set; }

        /// <summary>
        /// O recurso está disponível a partir de que versão?
        /// 
        /// Se o campo for nulo, o recurso estará disponível em todas as versões
        /// Se o campo estiver definido, o recurso estará disponível apenas nesta versão e em versões posteriores
        /// </summary>
        public string C042_VersaoApartir { get; set; }

        #endregion

        #region Already done relations
        /// <summary>
        /// Parent resource, null for a root; it pairs with C042_RecursoId through the optional
        /// relation in C042Configuration.
        /// </summary>
        public virtual C042_RecursosTPPlus C042_RecursosTpPlus { get; set; }
        #endregion

        #region Relacionamentos
        /// <summary>
        /// Deleting a resource does not cascade to these children, so they must be reassigned or
        /// removed first.
        /// </summary>
        public virtual ICollection<C042_RecursosTPPlus> C042_RecursosTpPlusFilhos { get; set; }
        /// <summary>
        /// One localized title per locale; removed together with the resource.
        /// </summary>
        public virtual ICollection<C043_RecursoLocalizadoTPPlus> C043_RecursoLocalizadoTPPlus { get; set; }
        public virtual ICollection<R016_C042xAX001> R016_C042XAX001 { get; set; }
        #endregion
    }
}
