/*
 * Entity with the same shape as T011_ImagemDosMeiosDePagtoUtilizados, without its sync fields. It
 * has optional IDCaixa, IDECF and IDVenda keys and navigations to Codigos_de_Vendas,
 * Impressoras_Fiscais and Movimentacoes.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T012_ImagemDosMeiosDeTrocoUtilizados
    {
        public int? IDCaixa { get; set; }

        public int? IDECF { get; set; }

        public int? IDVenda { get; set; }

        public int? T012_CCF { get; set; }

        public int? T012_COO { get; set; }

        public int T012_ID { get; set; }

        public DateTime T012_DataHoraMovimento { get; set; }

        [Required]
        [StringLength(30)]
        public string T012_FormaDePagto { get; set; }

        public int? T012_GNF { get; set; }

        /// <summary>
        /// Plain Required rejects null as well as an empty or whitespace-only history, unlike
        /// T011_Historico, so callers must supply text.
        /// </summary>
        [Column(TypeName = "ntext")]
        [Required]
        public string T012_Historico { get; set; }

        public bool T012_IsEstornado { get; set; }

        public double T012_Percentual { get; set; }

        [Column(TypeName = "money")]
        public decimal T012_Valor { get; set; }

        public virtual Codigos_de_Vendas Códigos_de_Vendas { get; set; }

        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        public virtual Movimentacoes Movimentacoes { get; set; }
    }
}
