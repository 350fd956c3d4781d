/*
 * Entity for the S013_CartaoIdentifid_Malote table. It holds C003_ID, an optional delivery date, a
 * movement date and the S012 collection filled through the R009_S012XS013 join table.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S013_CartaoIdentifid_Malote
    {
        public S013_CartaoIdentifid_Malote()
        {
            // The set starts empty so new rows can gain S012 links before saving.
            this.S012_CartaoIdentifid = new HashSet<S012_CartaoIdentifid>();
        }

        public int S013_ID { get; set; }
        public int C003_ID { get; set; }
        public string S013_Observacao { get; set; }
        /// <summary>
        /// This is null until a value is set, which S013Configuration allows by making the column
        /// optional.
        /// </summary>
        public Nullable<System.DateTime> S013_DataEntrega { get; set; }
        public System.DateTime S013_DataMovimento { get; set; }
    
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual ICollection<S012_CartaoIdentifid> S012_CartaoIdentifid { get; set; }
    }
}
