/*
 * Entity for one fiscal model. It holds an integer key, a rate, tax-code strings whose maximum
 * lengths and required flags come from data annotations, a blocked flag, a description, and the
 * R002_C003XC004 rows that refer to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    public class C004_ConsProd_ModeloFiscal
    {
        public C004_ConsProd_ModeloFiscal()
        {
            // Starting with an empty set lets callers add link rows to a new instance without a
            // null check.
            this.R002_C003XC004 = new HashSet<R002_C003XC004>();
        }

        /// <summary>
        /// EF conventions treat a single int key as an identity column, so the database assigns it
        /// on insert.
        /// </summary>
        [Key]
        public int C004_ID { get; set; }

        public double C004_Aliquota { get; set; }

        /// <summary>
        /// [Required] together with StringLength makes validation reject null, empty text and
        /// anything longer than two characters.
        /// </summary>
        [Required]
        [StringLength(2)]
        public string C004_FlagFiscal { get; set; }

        /// <summary>
        /// The entry-side codes have no [Required], so null is accepted and the column is nullable,
        /// unlike the matching output codes.
        /// </summary>
        [StringLength(2)]
        public string C004_IcmsCstEntrada { get; set; }

        [Required]
        [StringLength(2)]
        public string C004_IcmsCstSaida { get; set; }

        [Required]
        [StringLength(1)]
        public string C004_PisCofinsModalidade { get; set; }

        [StringLength(2)]
        public string C004_PisCstEntrada { get; set; }

        [Required]
        [StringLength(2)]
        public string C004_PisCstSaida { get; set; }

        [Required]
        [StringLength(3)]
        public string C004_PisNatureza { get; set; }

        [StringLength(2)]
        public string C004_CofinsCstEntrada { get; set; }

        [Required]
        [StringLength(2)]
        public string C004_CofinsCstSaida { get; set; }

        [Required]
        [StringLength(3)]
        public string C004_CofinsNatureza { get; set; }

        [Required]
        [StringLength(2)]
        public string C004_ClasseSped { get; set; }

        /// <summary>
        /// All four CFOP columns are optional, each up to five characters.
        /// </summary>
        [StringLength(5)]
        public string C004_CfopNFe_In { get; set; }

        [StringLength(5)]
        public string C004_CfopNFe_Out { get; set; }

        [StringLength(5)]
        public string C004_CfopNFCe_In { get; set; }

        [StringLength(5)]
        public string C004_CfopNFCe_Out { get; set; }

        public bool C004_IsBloqueado { get; set; }

        [Required]
        [StringLength(200)]
        public string C004_Descricao { get; set; }

        public virtual ICollection<R002_C003XC004> R002_C003XC004 { get; set; }
    }
}
