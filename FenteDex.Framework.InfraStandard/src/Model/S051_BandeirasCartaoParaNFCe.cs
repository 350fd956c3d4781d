/*
 * Defines one coded row with a key of up to two characters and a required description, plus a
 * virtual collection of Cartoes_de_Credito.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S051_BandeirasCartaoParaNFCe
    {
        [StringLength(2)]
        public string S051_ID { get; set; }

        [Required]
        [StringLength(30)]
        public string S051_Descricao { get; set; }

        public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }

        /// <summary>
        /// The constructor starts the collection as an empty HashSet, so it is never null on a new
        /// instance.
        /// </summary>
        public S051_BandeirasCartaoParaNFCe()
        {
            this.Cartoes_de_Credito = new HashSet<Cartoes_de_Credito>();
        }
    }
}
