/*
 * Join record between a C027_Automacoes row, keyed by an int, and a C004_CartoesIdentFID row,
 * keyed by a string of up to 20 characters. It also holds an optional R028_PosicaoMemoria of at
 * most 10 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R028_C027xC004
    {
        [Required]
        public int C027_ID { get; set; }
        [Required, StringLength(20)]
        public string C004_ID { get; set; }
        [StringLength(10)]
        public string R028_PosicaoMemoria { get; set; }

        public virtual C004_CartoesIdentFID C004_CartoesIdentFID { get; set; }
        public virtual C027_Automacoes C027_Automacoes { get; set; }
    }
}
