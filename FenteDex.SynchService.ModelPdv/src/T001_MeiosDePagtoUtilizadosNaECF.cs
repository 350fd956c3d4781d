/*
 * Entity for a T001_ID row under an IDECF, with optional IDVenda, COO, CCF and GNF numbers,
 * T001_FormaPagto text and its complement, a decimal amount and a movement date, linked to
 * Códigos_de_Vendas and Impressoras_Fiscais.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class T001_MeiosDePagtoUtilizadosNaECF
    {
        public int IDECF { get; set; }
        public Nullable<int> IDVenda { get; set; }
        public int T001_ID { get; set; }
        public Nullable<int> T001_COO { get; set; }
        public Nullable<int> T001_CCF { get; set; }
        public Nullable<int> T001_GNF { get; set; }
        public string T001_FormaPagto { get; set; }
        public string T001_ComplementoFormaPagto { get; set; }
        /// <summary>
        /// Decimal keeps the amount exact in base ten, unlike the double fields used elsewhere in
        /// this model.
        /// </summary>
        public decimal T001_Valor { get; set; }
        public string T001_Denominacao { get; set; }
        public System.DateTime T001_DataMovimento { get; set; }
        public bool T001_IsEstornado { get; set; }
        /// <summary>
        /// SynchExport_Stamp may be null, while Synch_ID below is a non-nullable Guid.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Códigos_de_Vendas Códigos_de_Vendas { get; set; }
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
    }
}
