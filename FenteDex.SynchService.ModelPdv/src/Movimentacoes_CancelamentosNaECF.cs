/*
 * Entity Framework mapping for table Movimentacoes_CancelamentosNaECF. Each row is a cancellation
 * with COO, CCF, ECF id, timestamp, history and amount, plus SynchExport_Stamp and Synch_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentacoes_CancelamentosNaECF")]
    public partial class Movimentacoes_CancelamentosNaECF
    {
        /// <summary>
        /// This identity key is assigned by the database. COO, CCF and IDECF below are
        /// non-nullable, so if left unset they are stored as 0.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int IDCancelamentoECF { get; set; }
        public int COO { get; set; }
        public DateTime DataHora_Movimento { get; set; }
        public string Historico { get; set; }
        public int? IDCaixa { get; set; }
        public int IDECF { get; set; }
        public bool IsCancelamentoDeItemDeCF { get; set; }
        public int? S001_ID { get; set; }
        public decimal Valor { get; set; }
        public int CCF { get; set; }
        public bool? IsPDVChecked { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
