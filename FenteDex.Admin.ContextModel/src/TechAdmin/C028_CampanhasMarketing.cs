/*
 * Plain data for one C028_CampanhasMarketing row, with the C031_MensagensMarketing rows that point
 * at it through C028_ID.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C028_CampanhasMarketing
    {
        public C028_CampanhasMarketing()
        {
            // Initialized empty so the collection is never null on a new instance.
            this.C031_MensagensMarketing = new HashSet<C031_MensagensMarketing>();
        }

        public int C028_ID { get; set; }
        public string C028_Nome { get; set; }
        public string C028_Descricao { get; set; }

        public virtual ICollection<C031_MensagensMarketing> C031_MensagensMarketing { get; set; }
    }
}
