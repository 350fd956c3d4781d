/*
 * Holds one tank reading as a flat record: two required string identifiers, a required timestamp
 * and volume, several optional measurements and two flags, plus a reference to the related Tanques
 * record.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L015_Inventario_MedidorTanque {
        public L015_Inventario_MedidorTanque() {
        }


        public int L015_ID { get; set; }

        /// <summary>
        /// [Required] without AllowEmptyStrings rejects null, empty and whitespace-only text, so "
        /// " fails as well as "". StringLength caps the value at five characters.
        /// </summary>
        [Required]
        [StringLength(5)]
        [Column("L015_IDMedidor")]
        public string L015_IDMedidor { get; set; }

        [Required]
        [StringLength(3)]
        [Column("L015_IDTanque")]
        public string L015_IDTanque { get; set; }

        /// <summary>
        /// [Required] on DateTime, double and bool never fails, since these types can't hold null;
        /// default values such as 0 and false pass.
        /// </summary>
        [Required]
        [Column("L015_Data")]
        public System.DateTime L015_Data { get; set; }

        [Required]
        [Column("L015_Volume")]
        public double L015_Volume { get; set; }

        /// <summary>
        /// The optional readings are nullable, so a missing value stays null instead of reading as
        /// 0.
        /// </summary>
        [Column("L015_Volume_20C")]
        public Nullable<double> L015_Volume_20C { get; set; }

        [Column("L015_Volume_Complementar")]
        public Nullable<double> L015_Volume_Complementar { get; set; }

        [Column("L015_Altura_Produto")]
        public Nullable<double> L015_Altura_Produto { get; set; }

        [Column("L015_Altura_Agua")]
        public Nullable<double> L015_Altura_Agua { get; set; }

        [Column("L015_Temperatura")]
        public Nullable<double> L015_Temperatura { get; set; }

        [Column("L015_Volume_Agua")]
        public Nullable<double> L015_Volume_Agua { get; set; }

        [Required]
        [Column("L015_IsPrimeiraLeituraDia")]
        public bool L015_IsPrimeiraLeituraDia { get; set; }

        [Required]
        [Column("L015_IsByRequest")]
        public bool L015_IsByRequest { get; set; }

        public virtual Tanques Tanques { get; set; }
    }
}
