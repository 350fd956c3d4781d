/*
 * Entity mapped to T012_ImagemDosMeiosDeTrocoUtilizados, with the same shape as T011: a
 * T012_FormaDePagto value, optional IDCaixa, IDECF, IDVenda, COO, CCF and GNF numbers, a
 * percentage, an amount, a history text and a movement time. It links to Códigos_de_Vendas,
 * Impressoras_Fiscais and Movimentações.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("T012_ImagemDosMeiosDeTrocoUtilizados")]
    public partial class T012_ImagemDosMeiosDeTrocoUtilizados
    {
        public Nullable<int> IDCaixa { get; set; }
        public Nullable<int> IDECF { get; set; }
        public Nullable<int> IDVenda { get; set; }
        public Nullable<int> T012_CCF { get; set; }
        public Nullable<int> T012_COO { get; set; }
        /// <summary>
        /// The database assigns T012_ID on insert, even though it is declared among the ordinary
        /// fields.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int T012_ID { get; set; }
        public System.DateTime T012_DataHoraMovimento { get; set; }
        public string T012_FormaDePagto { get; set; }
        public Nullable<int> T012_GNF { get; set; }
        public string T012_Historico { get; set; }
        public bool T012_IsEstornado { get; set; }
        /// <summary>
        /// T012_Percentual is a double while T012_Valor is decimal, so the amount stays exact but
        /// the percentage may carry binary rounding.
        /// </summary>
        public double T012_Percentual { get; set; }
        public decimal T012_Valor { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Códigos_de_Vendas Códigos_de_Vendas { get; set; }
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
        public virtual Movimentações Movimentações { get; set; }
    }
}
