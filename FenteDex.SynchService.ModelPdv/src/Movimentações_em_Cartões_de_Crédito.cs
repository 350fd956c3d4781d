/*
 * Entity Framework mapping for table Movimentações em Cartões de Crédito. Each row is one card
 * transaction or instalment with dates, amounts, NSU and authorization codes, vehicle data, rates
 * and a T006 link. It carries both SynchPS_Stamp and SynchExport_Stamp next to Synch_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações em Cartões de Crédito")]
    public partial class Movimentações_em_Cartões_de_Crédito
    {
        /// <summary>
        /// This identity key is assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public int? Cartão { get; set; }
        public int? Código_Venda { get; set; }
        public DateTime? Data_Compensado { get; set; }
        public DateTime? Data_Factory { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public DateTime? Data_Vencimento { get; set; }
        public DateTime? DataHora_Transacao { get; set; }
        public int? Dias_Factory { get; set; }
        public string Factory { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public string Plano_Conta { get; set; }
        public string Origem { get; set; }
        public int? Remessa { get; set; }
        public decimal? Valor { get; set; }
        public decimal? Valor_Juros_Factory { get; set; }
        public decimal? Valor_Líquido_Factory { get; set; }
        public bool IsSelecionar { get; set; }
        public string Conta_Corrente { get; set; }
        public string Plano_Conta_Juros { get; set; }
        public int? T006_ID { get; set; }
        public string Placa { get; set; }
        public int? KM { get; set; }
        public string Motorista { get; set; }
        public double? Media { get; set; }
        public string Carro { get; set; }
        public double? Peso { get; set; }
        /// <summary>
        /// IsParcela and NumParcela are non-nullable, so an instalment number left unset is stored
        /// as 0.
        /// </summary>
        public bool IsParcela { get; set; }
        public int? IDGestao { get; set; }
        public string CodigoNSU { get; set; }
        public string CodigoAUT { get; set; }
        public int NumParcela { get; set; }
        /// <summary>
        /// This is a string here, but an int? on L001. Joining the two tables needs a conversion.
        /// </summary>
        public string IDFuncionario { get; set; }
        public bool? IsPDVChecked { get; set; }
        public int? IDCaixa { get; set; }
        public double TaxaAplicada { get; set; }
        public double TaxaAdiantamento { get; set; }
        /// <summary>
        /// This row has both stamp columns. The Portal DBModel names SynchExport_Stamp as its
        /// OtherStampColumn, so each model keys on a different one of the two.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// These have the same names and types as columns on Movimentações, but they are held
        /// directly on this row.
        /// </summary>
        public string Caixa { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        /// <summary>
        /// This is virtual for EF6 lazy loading. T006_ID above is nullable, so the navigation can
        /// be null.
        /// </summary>
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
