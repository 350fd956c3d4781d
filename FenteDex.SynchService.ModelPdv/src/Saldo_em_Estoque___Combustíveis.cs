/*
 * Maps one row of the "Saldo em Estoque - Combustíveis" table for Entity Framework. Each row holds
 * a dated quantity and cost as double?, a decimal? sale value, tanque strings, a stamp and a
 * Synch_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Saldo em Estoque - Combustíveis")]
    public partial class Saldo_em_Estoque___Combustíveis
    {
        /// <summary>
        /// Identity key: the database assigns it on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        public DateTime? Data { get; set; }
        public double? Qtde { get; set; }
        public string Tanque { get; set; }
        public double? Valor_Custo { get; set; }
        public string Código_Terceiro { get; set; }
        public decimal? Valor_Venda { get; set; }
        public double? QtdeSped { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// A non-nullable Guid with no generation option, so Entity Framework stores whatever the
        /// property holds.
        /// </summary>
        public Guid Synch_ID { get; set; }
    }
}
