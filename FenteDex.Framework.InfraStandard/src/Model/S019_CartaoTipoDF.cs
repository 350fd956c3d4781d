/*
 * Defines one coded row with a required key of up to five characters, a name, a short code and a
 * bool flag, plus a virtual collection of Cartoes_de_Credito that the constructor starts as an
 * empty HashSet.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S019_CartaoTipoDF
    {
        [Required]
        [StringLength(5)]
        public string S019_Id { get; set; }

        [Required]
        [StringLength(100)]
        public string S019_Nome { get; set; }

        /// <summary>
        /// Required plus StringLength(2) allows one or two characters; an empty string fails.
        /// </summary>
        [Required]
        [StringLength(2)]
        public string S019_TipoPagamentoDfe { get; set; }

        [Required]
        public bool S019_Permiteparcelamento { get; set; }

        public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }

        /// <summary>
        /// The set is created here so that a new instance never returns a null collection.
        /// </summary>
        public S019_CartaoTipoDF()
        {
            this.Cartoes_de_Credito = new HashSet<Cartoes_de_Credito>();
        }
    }
}
