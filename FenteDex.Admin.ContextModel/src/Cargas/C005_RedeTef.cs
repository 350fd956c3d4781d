/*
 * Entity for a TEF network, with an integer key, a required name of up to 50 characters and the
 * C006_BandeiraTef rows linked to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    public class C005_RedeTef
    {
        public C005_RedeTef()
        {
            // Starts empty so a new instance can take linked rows without a null check.
            this.C006_BandeiraTef = new HashSet<C006_BandeiraTef>();
        }

        [Key]
        public int C005_ID { get; set; }

        [Required]
        [StringLength(50)]
        public string C005_Rede { get; set; }

        public virtual ICollection<C006_BandeiraTef> C006_BandeiraTef { get; set; }
    }
}
