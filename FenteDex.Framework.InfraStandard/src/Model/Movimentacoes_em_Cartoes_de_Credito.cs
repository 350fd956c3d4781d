/*
 * Holds one movement record as an entity, with identifiers, dates, amounts, fees and vehicle
 * details as scalar columns and seven navigation properties to related rows. Most columns are
 * nullable. Codigo, NumParcela, TaxaAplicada, TaxaAdiantamento, IsSelecionar, IsParcela and
 * Synch_ID are not, so they take their type defaults on a new instance. No logic runs here.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Movimentacoes_em_Cartoes_de_Credito
    {
        public int Codigo { get; set; }
        public Nullable<int> Cartão { get; set; }
        public Nullable<int> Código_Venda { get; set; }
        public Nullable<System.DateTime> Data_Compensado { get; set; }
        public Nullable<System.DateTime> Data_Factory { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        public Nullable<System.DateTime> Data_Vencimento { get; set; }
        public Nullable<System.DateTime> DataHora_Transacao { get; set; }
        public Nullable<int> Dias_Factory { get; set; }
        [StringLength(6)]
        public string Factory { get; set; }
        public Nullable<int> Número_Cupom_Fiscal { get; set; }
        [StringLength(12)]
        public string Plano_Conta { get; set; }
        [StringLength(20)]
        public string Origem { get; set; }
        public Nullable<int> Remessa { get; set; }
        /// <summary>
        /// The money columns keep four decimal places. All three amounts are nullable, so Valor -
        /// Valor_Juros_Factory is null if either one is unset.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Juros_Factory { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Líquido_Factory { get; set; }
        public bool IsSelecionar { get; set; }
        [StringLength(3)]
        public string Conta_Corrente { get; set; }
        [StringLength(12)]
        public string Plano_Conta_Juros { get; set; }
        public Nullable<int> T006_ID { get; set; }
        [StringLength(8)]
        public string Placa { get; set; }
        public Nullable<int> KM { get; set; }
        [StringLength(50)]
        public string Motorista { get; set; }
        public Nullable<double> Media { get; set; }
        [StringLength(50)]
        public string Carro { get; set; }
        public Nullable<double> Peso { get; set; }
        public bool IsParcela { get; set; }
        public Nullable<int> IDGestao { get; set; }
        /// <summary>
        /// CodigoNSU and CodigoAUT may each hold up to 1000 characters, and a longer value fails
        /// validation.
        /// </summary>
        [StringLength(1000)]
        public string CodigoNSU { get; set; }
        [StringLength(1000)]
        public string CodigoAUT { get; set; }
        /// <summary>
        /// Non-nullable, so it is 0 on a new instance until it is set.
        /// </summary>
        public int NumParcela { get; set; }
        [StringLength(6)]
        public string IDFuncionario { get; set; }
        public Nullable<bool> IsPDVChecked { get; set; }
        public Nullable<int> IDCaixa { get; set; }
        /// <summary>
        /// The rates are double, not money decimals, so they carry binary floating-point rounding.
        /// C# does not allow decimal * double directly, so applying a rate to Valor needs an
        /// explicit cast.
        /// </summary>
        public double TaxaAplicada { get; set; }
        public double TaxaAdiantamento { get; set; }
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Movimentacoes Movimentacoes { get; set; }
        public virtual Cartoes_de_Credito Cartoes_de_Credito { get; set; }
        public virtual Contas_Correntes Contas_Correntes { get; set; }
        public virtual Funcionarios Funcionarios { get; set; }
        /// <summary>
        /// There are two navigations of type Plano_de_Contas. They are separate relationships and
        /// may point at different rows.
        /// </summary>
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas_Juros { get; set; }
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
