namespace FenteDex.Framework.InfraStandard.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Payment kind (S038_ID: "A" cards, "E" cash, "H" bank movement...) and amount of one
    /// management id (IDGestao).
    /// </summary>
    public class T030_IDGestao_FP
    {
        public int T030_ID { get; set; }

        public int IDGestao { get; set; }

        [Required]
        [StringLength(1)]
        public string S038_ID { get; set; }

        [Column(TypeName = "money")]
        public decimal T030_Valor { get; set; }
    }
}
