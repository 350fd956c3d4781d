/*
 * Entity for table S001_UnidadesFederativas, keyed by a string of at most two characters, with a
 * required name, an optional numeric code and a boolean flag.
 */
namespace FenteDex.UpdateService.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("S001_UnidadesFederativas")]
    public class S001_UF
    {
        public S001_UF()
        {
        }

        /// <summary>
        /// The caller supplies this string key.
        /// </summary>
        [Key]
        [StringLength(2)]
        [Column("S001_Sigla")]
        public string S001_Acronym { get; set; }

        [Required]
        [StringLength(35)]
        [Column("S001_Nome")]
        public string S001_Name { get; set; }

        /// <summary>
        /// Nullable, so a row may carry no code.
        /// </summary>
        [Column("S001_Codigo")]
        public long? S001_Code { get; set; }

        [Column("S001_IsNFeContigencia")]
        public bool S001_IsNFeContigencia { get; set; }
    }
}
