/*
 * Maps "Controle Bancário": bank movements with account, dates, check and document numbers,
 * amounts, fees and synch columns.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Controle Bancário")]
    public partial class Controle_Bancário
    {
        /// <summary>
        /// The export stamp is declared before the key, and the property order does not change the
        /// mapping.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// No DatabaseGenerated attribute: under EF's convention a single int key is treated as
        /// identity.
        /// </summary>
        [Key] public int Código { get; set; }
        public int? Abastecimento { get; set; }
        public string Caixa { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from false.
        /// </summary>
        public bool? Cancelado { get; set; }
        public string Conta_Corrente { get; set; }
        public int? Código_Gestão { get; set; }
        public int? Código_Origem { get; set; }
        public int? Código_Venda { get; set; }
        public DateTime? Data { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Compensado { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public string Histórico { get; set; }
        public string Número_Cheque { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public string Número_Documento { get; set; }
        public string Origem { get; set; }
        public string Plano_Conta { get; set; }
        /// <summary>
        /// A required Guid, but not the key here.
        /// </summary>
        public Guid Synch_ID { get; set; }
        public bool? Tarifa_Bancária { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Amount and fee are separate nullable decimals.
        /// </summary>
        public decimal? Valor { get; set; }
        public decimal? Valor_Tarifa { get; set; }
    }
}
