/*
 * Maps CreditosRecebidos_CC: credit movements keyed by Synch_ID, with navigations to
 * CreditosRecebidos_ID and Códigos_da_Gestão and nullable id columns.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("CreditosRecebidos_CC")]
    public partial class CreditosRecebidos_CC
    {
        /// <summary>
        /// CreditosRecebidos_ID is keyed by IDCredito, the same name as the nullable column below.
        /// </summary>
        public virtual CreditosRecebidos_ID CreditosRecebidos_ID { get; set; }
        public virtual Códigos_da_Gestão Códigos_da_Gestão { get; set; }
        public DateTime? DataHora_Movimento { get; set; }
        public string Historico { get; set; }
        public int? IDCaixa { get; set; }
        /// <summary>
        /// Nullable id, kept apart from the Códigos_da_Gestão navigation above.
        /// </summary>
        public int? IDCodigoGestao { get; set; }
        public int? IDCodigoVenda { get; set; }
        public int? IDCredito { get; set; }
        public int? IDECF { get; set; }
        public int? IDMovimento { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// Here the Guid Synch_ID is the key, while in the other synch tables it is an ordinary
        /// column.
        /// </summary>
        [Key] public Guid Synch_ID { get; set; }
        public string Tipo { get; set; }
        public decimal? Valor { get; set; }
    }
}
