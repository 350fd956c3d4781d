using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    /// <summary>
    /// Link of a client (C003) to a tax profile (C004), the rows of C004_ConsProd_ModeloFiscal.R002_C003XC004.
    /// </summary>
    public class R002_C003XC004
    {
        [Key]
        [Column(Order = 0)]
        public int C003_ID { get; set; }

        [Key]
        [Column(Order = 1)]
        public int C004_ID { get; set; }

        public virtual C004_ConsProd_ModeloFiscal C004_ConsProd_ModeloFiscal { get; set; }
    }
}
