/*
 * Seal row with required text of up to 50 characters, tied to units through T049_ID_Unid,
 * T049_ID_Transp or both, each nullable, with a T049_CT_Unidades navigation for each.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T050_CT_Lacres
    {
        public int T050_ID { get; set; }
        public Nullable<int> T049_ID_Unid { get; set; }
        public Nullable<int> T049_ID_Transp { get; set; }
        [Required]
        [StringLength(50)]
        public string T050_Lacre { get; set; }

        // navigation properties
        public virtual T049_CT_Unidades T049_CT_Unidades { get; set; }
        public virtual T049_CT_Unidades T049_CT_Unidades_Transp { get; set; }
    }
}
