/*
 * Entity mapped to T011_ImagemDosMeiosDePagtoUtilizados, holding a T011_FormaDePagto value with
 * optional IDCaixa, IDECF, IDVenda, COO, CCF and GNF numbers, a percentage, an amount, a history
 * text and a movement time. It links to Códigos_de_Vendas, Impressoras_Fiscais and Movimentações.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("T011_ImagemDosMeiosDePagtoUtilizados")]
    public partial class T011_ImagemDosMeiosDePagtoUtilizados
    {
        public Nullable<int> IDCaixa { get; set; }
        public Nullable<int> IDECF { get; set; }
        public Nullable<int> IDVenda { get; set; }
        public Nullable<int> T011_CCF { get; set; }
        public Nullable<int> T011_COO { get; set; }
        /// <summary>
        /// The database assigns T011_ID on insert, even though it is declared among the ordinary
        /// fields.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int T011_ID { get; set; }
        public System.DateTime T011_DataHoraMovimento { get; set; }
        public string T011_FormaDePagto { get; set; }
        public Nullable<int> T011_GNF { get; set; }
        public string T011_Historico { get; set; }
        public bool T011_IsEstornado { get; set; }
        /// <summary>
        /// T011_Percentual is a double while T011_Valor is decimal, so the amount stays exact but
        /// the percentage may carry binary rounding.
        /// </summary>
        public double T011_Percentual { get; set; }
        public decimal T011_Valor { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Códigos_de_Vendas Códigos_de_Vendas { get; set; }
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
        public virtual Movimentações Movimentações { get; set; }
    }
}
