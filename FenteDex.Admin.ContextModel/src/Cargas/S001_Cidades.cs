/*
 * Entity for a city keyed by its seven-character S001_IdIBGE string, with a required name and
 * two-letter state.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    public class S001_Cidades
    {
        /// <summary>
        /// A string key is not database-generated, so it must be set before insert.
        /// </summary>
        [Key]
        [StringLength(7)]
        public string S001_IdIBGE { get; set; }

        [Required]
        [StringLength(100)]
        public string S001_Cidade { get; set; }

        [Required]
        [StringLength(2)]
        public string S001_UF { get; set; }
    }
}
