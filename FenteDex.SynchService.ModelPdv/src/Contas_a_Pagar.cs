/*
 * Maps "Contas a Pagar", keyed by an identity Código. Its rows hold documents, due dates, payment
 * dates and amounts, plus synch stamps and a Synch_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Contas a Pagar")]
    public partial class Contas_a_Pagar
    {
        /// <summary>
        /// Identity: the database assigns Código when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Plano_Conta { get; set; }
        public int? C023_ID { get; set; }
        /// <summary>
        /// Two nullable stamps around a required Synch_ID.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// Codes of the related records are kept as nullable ints, with no navigation properties.
        /// </summary>
        public int? Código_Gestão { get; set; }
        public int? Código_Origem { get; set; }
        public DateTime? Data_Pagamento { get; set; }
        public DateTime? Data_Vencimento { get; set; }
        public string Fornecedor { get; set; }
        public string Histórico { get; set; }
        public string Número_Documento { get; set; }
        public string Origem { get; set; }
        public int? R003_ID { get; set; }
        public string Tipo_Documento { get; set; }
        /// <summary>
        /// Valor and Valor_Pago are separate nullable decimals.
        /// </summary>
        public decimal? Valor { get; set; }
        public decimal? Valor_Pago { get; set; }
    }
}
