/*
 * Maps "Contas a Receber", keyed by an identity Código. Its rows carry the client, the sale and
 * coupon links, dates, amounts and interest, invoice fields, vehicle and freight data, synch
 * columns, and navigations to Códigos_da_Gestão and T006_CupomNominalPorMovimento.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Contas a Receber")]
    public partial class Contas_a_Receber
    {
        /// <summary>
        /// Identity: the database assigns Código when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string AssinaturaDigital { get; set; }
        /// <summary>
        /// Short flag names are nullable bools.
        /// </summary>
        public bool? AB { get; set; }
        public bool? Boleto_Bancário { get; set; }
        public string Cliente { get; set; }
        public int? Código_Venda { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public DateTime? Data_Pagamento { get; set; }
        public DateTime? Data_Vencimento { get; set; }
        public int? Dias_Atraso { get; set; }
        public bool? Faturado { get; set; }
        public string Histórico { get; set; }
        public bool? Juros_Capitalizados { get; set; }
        public bool? LI { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public string Número_Documento { get; set; }
        public int? Número_Fatura { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// The interest rate is a double, while the amounts below are decimals.
        /// </summary>
        public double? Percentual_Juros { get; set; }
        public bool? PG { get; set; }
        public string Tipo_Documento { get; set; }
        /// <summary>
        /// Valor, Valor_Juros and Valor_Pago are separate nullable decimals.
        /// </summary>
        public decimal? Valor { get; set; }
        public decimal? Valor_Juros { get; set; }
        public decimal? Valor_Pago { get; set; }
        public bool? NF { get; set; }
        public int? Número_NF { get; set; }
        /// <summary>
        /// Invoice dates are kept apart from the movement and due dates above.
        /// </summary>
        public DateTime? Data_Movimento_Fatura { get; set; }
        public DateTime? Data_Vencimento_Fatura { get; set; }
        public int? T006_ID { get; set; }
        public string Placa { get; set; }
        public int? KM { get; set; }
        public string Motorista { get; set; }
        public double? Media { get; set; }
        public string Carro { get; set; }
        public double? Peso { get; set; }
        public string CalculoDeValeFrete { get; set; }
        public int? T018_ID { get; set; }
        /// <summary>
        /// Nullable id column, separate from the Códigos_da_Gestão navigation below.
        /// </summary>
        public int? IDGestao { get; set; }
        public string IDFuncionario { get; set; }
        public bool? IsPDVChecked { get; set; }
        public int? IDCaixa { get; set; }
        public int? IDDependente { get; set; }
        /// <summary>
        /// Synch columns: two nullable stamps and a required Guid.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public string Caixa { get; set; }
        /// <summary>
        /// Virtual, so EF can lazy-load the related Códigos_da_Gestão row.
        /// </summary>
        public virtual Códigos_da_Gestão Códigos_da_Gestão { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        /// <summary>
        /// Virtual reference, separate from the nullable T006_ID column above.
        /// </summary>
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
