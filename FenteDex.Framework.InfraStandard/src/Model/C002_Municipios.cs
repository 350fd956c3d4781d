/*
 * Entity for a C002_Municipios row. C002_GeoCodigo, C002_Nome and C002_UF are required, with
 * limits of 7, 60 and 2 characters. C002_IDANP and the 6-character C002_InicioValidade and
 * C002_FinalValidade strings may be null, and the row navigates to its C005_UF.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C002_Municipios
    {
        public int C002_ID { get; set; }

        [Required]
        [StringLength(7)]
        public string C002_GeoCodigo { get; set; }

        [Required]
        [StringLength(60)]
        public string C002_Nome { get; set; }

        [Required]
        [StringLength(2)]
        public string C002_UF { get; set; }

        [StringLength(2)]
        public string C002_IDANP { get; set; }

        [StringLength(6)]
        public string C002_InicioValidade { get; set; }

        [StringLength(6)]
        public string C002_FinalValidade { get; set; }

        public virtual C005_UF C005_UF { get; set; }
    }
}
