/*
 * Plain data for one C031_MensagensMarketing row: text fields from C031_Nome through
 * C031_RespostaEmail, a required C029 row, an optional C028 row, and the C032_MovimentoMarketing
 * rows linked to it.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C031_MensagensMarketing
    {
        public C031_MensagensMarketing()
        {
            this.C032_MovimentoMarketing = new HashSet<C032_MovimentoMarketing>();
        }

        public int C031_ID { get; set; }
        /// <summary>
        /// Nullable because the C028 relation is optional, so null means no C028 row; C029_ID is a
        /// plain int because that relation is required.
        /// </summary>
        public Nullable<int> C028_ID { get; set; }
        public int C029_ID { get; set; }
        public string C031_Nome { get; set; }
        public string C031_Assunto { get; set; }
        public string C031_RemetenteNome { get; set; }
        public string C031_RemetenteEmail { get; set; }
        public string C031_Corpo { get; set; }
        public string C031_RespostaEmail { get; set; }

        public virtual C028_CampanhasMarketing C028_CampanhasMarketing { get; set; }
        public virtual C029_ListasMarketing C029_ListasMarketing { get; set; }
        public virtual ICollection<C032_MovimentoMarketing> C032_MovimentoMarketing { get; set; }
    }
}
