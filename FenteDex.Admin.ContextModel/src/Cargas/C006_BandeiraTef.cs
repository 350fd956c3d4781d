/*
 * Entity for a TEF brand, linked to R004_C006XCliente rows and to C005_RedeTef networks.
 * C005_RedeTef holds a collection back to this class, so the two form the sides of a many-to-many
 * pair.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Admin.ContextModel.Cargas
{
    public class C006_BandeiraTef
    {
        public C006_BandeiraTef()
        {
            // Both collections start empty so new instances can be filled without null checks.
            this.R004_C006XCliente = new HashSet<R004_C006XCliente>();
            this.C005_RedeTef = new HashSet<C005_RedeTef>();
        }

        [Key]
        public int C006_ID { get; set; }

        [Required]
        [StringLength(50)]
        public string C006_Bandeira { get; set; }

        public virtual ICollection<R004_C006XCliente> R004_C006XCliente { get; set; }
        public virtual ICollection<C005_RedeTef> C005_RedeTef { get; set; }
    }
}
