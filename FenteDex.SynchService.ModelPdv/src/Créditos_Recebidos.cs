/*
 * Maps one row of the "Créditos Recebidos" table for the synch service. The payment is split into
 * nullable value columns, and IDGestao gives an optional link to a Códigos da Gestão row.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Créditos Recebidos")]
    public partial class Créditos_Recebidos
    {
        /// <summary>
        /// DBModel maps this on IDGestao as an optional many-to-one with no inverse collection, so
        /// a null IDGestao leaves this property null.
        /// </summary>
        public virtual Códigos_da_Gestão Códigos_da_Gestão { get; set; }
        public int? IDGestao { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// The key is this Guid, not Código, so two rows that share a Código are still distinct
        /// entities and Código is an ordinary column.
        /// </summary>
        [Key] public Guid Synch_ID { get; set; }
        public int Código { get; set; }
        public string CPF_CGC { get; set; }
        public string Caixa { get; set; }
        public decimal? Crédito { get; set; }
        public int? Código_Venda { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public string Nome { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public decimal? Valor_Cheque { get; set; }
        public decimal? Valor_Depósito { get; set; }
        public decimal? Valor_Dinheiro { get; set; }
        public decimal? Valor_Prazo { get; set; }
        public decimal? Valor_Vista { get; set; }
    }
}
