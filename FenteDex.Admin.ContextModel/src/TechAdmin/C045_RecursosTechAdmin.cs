/*
 * An entity shaped as a tree node. C045_ParentID holds the parent's key, C045_RecursosTEchAdmin
 * holds a reference of the same type, and C045_RecursosTechAdmin_Filhos holds children of the same
 * type. It also carries collections of R019_C046xC045 and S002_Auditoria rows.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C045_RecursosTechAdmin
    {
        /// <summary>
        /// Starts every navigation collection as an empty HashSet, so new instances can take
        /// children, links or audit rows before they are loaded or saved.
        /// </summary>
        public C045_RecursosTechAdmin()
        {
            C045_RecursosTechAdmin_Filhos = new HashSet<C045_RecursosTechAdmin>();
            R019_C046xC045_Filhos = new HashSet<R019_C046xC045>();
            S002_Auditoria = new HashSet<S002_Auditoria>();
        }

        public string C045_Descricao { get; set; }
      
        public Guid C045_ID { get; set; }
      
        public int C045_Ordem { get; set; }
      
        /// <summary>
        /// Nullable, so a node with no parent has null here.
        /// </summary>
        public Guid? C045_ParentID { get; set; }

        public virtual C045_RecursosTechAdmin C045_RecursosTEchAdmin { get; set; }

        public virtual ICollection<C045_RecursosTechAdmin> C045_RecursosTechAdmin_Filhos { get; set; }

        public virtual ICollection<R019_C046xC045> R019_C046xC045_Filhos { get; set; }

        public virtual ICollection<S002_Auditoria> S002_Auditoria { get; set; }


    }
}
