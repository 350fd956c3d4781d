/*
 * Data holder for a resource entry that can contain other entries of the same type, forming a tree
 * through Recursos. It also carries display fields, ordering and access flags.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin.Proxy
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class RecursosTPPlusProxy
    {
        /// <summary>
        /// The initializer and the constructor both assign an empty set, so Recursos is never null
        /// after construction unless a caller sets it to null.
        /// </summary>
        public virtual ICollection<RecursosTPPlusProxy> Recursos { get; set; } = new HashSet<RecursosTPPlusProxy>();

        /// <summary>
        /// Leaves an empty child set ready for Add calls.
        /// </summary>
        public RecursosTPPlusProxy(){
            Recursos = new HashSet<RecursosTPPlusProxy>();
        }
        public Guid Id { get; set; }
        public string Icone { get; set; }
        public int Ordem { get; set; }
        public bool PermiteLoginSecundario { get; set; }
        public Guid? RecursoId { get; set; }
        public bool SomenteElectron { get; set; }
        public bool SomenteUsuarioRoot { get; set; }
        public string Tipo { get; set;  }
        public string Url { get; set; }
        public bool EmDesenvolvimento { get; set;  }
        public string Versao { get; set; }
        public string RamosDeAtividade { get; set; }
        public string Titulo { get; set; }
    }

}
