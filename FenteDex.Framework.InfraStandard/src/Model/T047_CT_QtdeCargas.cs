/*
 * Quantity row for one T023_CTe, bound by its non-nullable T023_ID, with two required unit text
 * fields and a double quantity that reads 0 until set.
 */
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T047_CT_QtdeCargas
    {
        public int T047_ID { get; set; }
        public int T023_ID { get; set; }
        [Required]
        [StringLength(30)]
        public string T047_UnidadeMedida { get; set; }
        [Required]
        [StringLength(50)]
        public string T047_TipoUnidadeMedida { get; set; }
        public double T047_Qtde { get; set; }

        // navigation properties
        public virtual T023_CTe T023_CTe { get; set; }
    }
}
