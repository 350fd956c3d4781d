/*
 * Entity holding one payment-form entry: form name, history text, percentage, amount and reversal
 * flag. It has optional IDCaixa, IDECF and IDVenda keys and counters, plus sync fields, and
 * navigations to Codigos_de_Vendas, Impressoras_Fiscais and Movimentacoes.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T011_ImagemDosMeiosDePagtoUtilizados
    {
        public int? IDCaixa { get; set; }

        public int? IDECF { get; set; }

        public int? IDVenda { get; set; }

        public int? T011_CCF { get; set; }

        public int? T011_COO { get; set; }

        public int T011_ID { get; set; }

        public DateTime T011_DataHoraMovimento { get; set; }

        [Required]
        [StringLength(30)]
        public string T011_FormaDePagto { get; set; }

        public int? T011_GNF { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets an empty history pass validation while null still fails;
        /// T012_Historico does not allow this.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [Column(TypeName = "ntext")]
        public string T011_Historico { get; set; }

        public bool T011_IsEstornado { get; set; }

        public double T011_Percentual { get; set; }

        [Column(TypeName = "money")]
        public decimal T011_Valor { get; set; }

        /// <summary>
        /// Nullable; null when never stamped.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }

        public Guid Synch_ID { get; set; }

        public virtual Codigos_de_Vendas Códigos_de_Vendas { get; set; }

        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        public virtual Movimentacoes Movimentacoes { get; set; }
    }
}
