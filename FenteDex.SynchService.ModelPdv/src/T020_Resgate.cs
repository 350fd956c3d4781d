/*
 * Entity for a T020_ID row with a required movement time, optional IDCaixa, IDECF, IDVenda and
 * S001_ID values, and free-text T020_Observacao. It links to Códigos_de_Vendas,
 * Impressoras_Fiscais and Movimentações, and has no key attribute.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class T020_Resgate
    {
        public Nullable<int> IDCaixa { get; set; }
        public Nullable<int> IDECF { get; set; }
        public Nullable<int> IDVenda { get; set; }
        public Nullable<int> S001_ID { get; set; }
        public System.DateTime T020_DataHoraMovimento { get; set; }
        public int T020_ID { get; set; }
        public string T020_Observacao { get; set; }
    
        public virtual Códigos_de_Vendas Códigos_de_Vendas { get; set; }
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
        public virtual Movimentações Movimentações { get; set; }
    }
}
