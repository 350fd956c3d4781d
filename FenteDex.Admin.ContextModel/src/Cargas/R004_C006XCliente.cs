using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    /// <summary>
    /// Link of a card brand (C006) to a client, the rows of C006_BandeiraTef.R004_C006XCliente.
    /// </summary>
    public class R004_C006XCliente
    {
        [Key]
        [Column(Order = 0)]
        public int C006_ID { get; set; }

        [Key]
        [Column(Order = 1)]
        public int C003_ID { get; set; }

        public virtual C006_BandeiraTef C006_BandeiraTef { get; set; }
    }
}
