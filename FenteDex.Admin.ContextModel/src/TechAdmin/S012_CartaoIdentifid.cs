/*
 * Entity for the S012_CartaoIdentifid table. Its collection side of the many-to-many is mapped in
 * S012Configuration.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S012_CartaoIdentifid
    {
        public S012_CartaoIdentifid()
        {
            // The set starts empty so links can be added before the first save.
            this.S013_CartaoIdentifid_Malote = new HashSet<S013_CartaoIdentifid_Malote>();
        }

        public int S012_ID { get; set; }
        public string S012_IDCartao { get; set; }
        public bool S012_IsDesativado { get; set; }
        public DateTime S012_DataCadastro { get; set; }

        public virtual ICollection<S013_CartaoIdentifid_Malote> S013_CartaoIdentifid_Malote { get; set; }
    }
}
