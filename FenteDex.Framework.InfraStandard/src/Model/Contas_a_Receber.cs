/*
 * Represents one Contas_a_Receber entry as an entity. Amounts are money columns, dates and most
 * flags are nullable, and string codes such as Cliente and IDFuncionario are capped to fixed
 * lengths. Five virtual reference properties link the entry to Movimentacoes, Clientes,
 * Dependentes, Funcionarios and T006_CupomNominalPorMovimento rows, which Entity Framework can
 * load on demand through proxies. The class has no constructor, so every property starts at its
 * type default.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Contas_a_Receber
    {
        /// <summary>
        /// Codigo is a non-nullable int, so an unset value is 0 rather than null.
        /// </summary>
        public int Codigo { get; set; }
        [Column(TypeName = "ntext")]
        public string AssinaturaDigital { get; set; }
        public Nullable<bool> AB { get; set; }
        public Nullable<bool> Boleto_Bancário { get; set; }
        /// <summary>
        /// Cliente is capped at 6 characters, the same as the Cliente code in Dependentes.
        /// </summary>
        [StringLength(6)]
        public string Cliente { get; set; }
        public Nullable<int> Código_Venda { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        public Nullable<System.DateTime> Data_Pagamento { get; set; }
        public Nullable<System.DateTime> Data_Vencimento { get; set; }
        public Nullable<int> Dias_Atraso { get; set; }
        public Nullable<bool> Faturado { get; set; }
        [StringLength(100)]
        public string Histórico { get; set; }
        public Nullable<bool> Juros_Capitalizados { get; set; }
        public Nullable<bool> LI { get; set; }
        public Nullable<int> Número_Cupom_Fiscal { get; set; }
        [StringLength(30)]
        public string Número_Documento { get; set; }
        public Nullable<int> Número_Fatura { get; set; }
        [StringLength(20)]
        public string Origem { get; set; }
        /// <summary>
        /// Percentual_Juros is a double while Valor_Juros is a money decimal, so a rate such as 0.1
        /// carries binary rounding that the stored amounts do not.
        /// </summary>
        public Nullable<double> Percentual_Juros { get; set; }
        public Nullable<bool> PG { get; set; }
        [StringLength(1)]
        public string Tipo_Documento { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Juros { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Pago { get; set; }
        public Nullable<bool> NF { get; set; }
        public Nullable<int> Número_NF { get; set; }
        public Nullable<System.DateTime> Data_Movimento_Fatura { get; set; }
        public Nullable<System.DateTime> Data_Vencimento_Fatura { get; set; }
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
        [Column(TypeName = "ntext")]
        public string CalculoDeValeFrete { get; set; }
        public Nullable<int> T018_ID { get; set; }
        public Nullable<int> IDGestao { get; set; }
        [StringLength(6)]
        public string IDFuncionario { get; set; }
        public Nullable<bool> IsPDVChecked { get; set; }
        public Nullable<int> IDCaixa { get; set; }
        public Nullable<int> IDDependente { get; set; }
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
        /// <summary>
        /// Unlike the nullable SynchPS_Stamp above, Synch_ID cannot be null.
        /// </summary>
        public System.Guid Synch_ID { get; set; }
    
        public virtual Movimentacoes Movimentacoes { get; set; }
        public virtual Clientes Clientes { get; set; }
        public virtual Dependentes Dependentes { get; set; }
        public virtual Funcionarios Funcionarios { get; set; }
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
