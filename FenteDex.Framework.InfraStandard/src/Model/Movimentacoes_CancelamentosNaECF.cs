/*
 * Holds one cancellation record as an entity, with its scalar columns and navigations to an
 * Impressoras_Fiscais row and a Movimentacoes row. It holds data only.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Movimentacoes_CancelamentosNaECF
    {
        public int IDCancelamentoECF { get; set; }
        public int COO { get; set; }
        public System.DateTime DataHora_Movimento { get; set; }
        /// <summary>
        /// With Required, validation rejects null and, by default, the empty string. The ntext
        /// column holds unbounded Unicode text.
        /// </summary>
        [Column(TypeName = "ntext")]
        [Required]
        public string Historico { get; set; }
        public Nullable<int> IDCaixa { get; set; }
        public int IDECF { get; set; }
        public bool IsCancelamentoDeItemDeCF { get; set; }
        public Nullable<int> S001_ID { get; set; }
        /// <summary>
        /// Non-nullable money, so Valor is never null and stays 0 until it is set.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Valor { get; set; }
        public int CCF { get; set; }
        public Nullable<bool> IsPDVChecked { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
    
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
        public virtual Movimentacoes Movimentacoes { get; set; }
    }
}
