/*
 * Plain data for one C029_ListasMarketing row: a name, an optional description, a creation date,
 * and the C030 and C031 rows that belong to it through C029_ID.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C029_ListasMarketing
    {
        public C029_ListasMarketing()
        {
            // Both sets start empty, so the navigations are never null on a new instance and child
            // rows can be added before saving.
            this.C030_EmailsMarketing = new HashSet<C030_EmailsMarketing>();
            this.C031_MensagensMarketing = new HashSet<C031_MensagensMarketing>();
        }

        public int C029_ID { get; set; }
        public string C029_Nome { get; set; }
        public string C029_Descricao { get; set; }
        public DateTime C029_DataCriacao { get; set; }

        public virtual ICollection<C030_EmailsMarketing> C030_EmailsMarketing { get; set; }
        public virtual ICollection<C031_MensagensMarketing> C031_MensagensMarketing { get; set; }
    }
}
