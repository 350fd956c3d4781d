/*
 * Holds one movement record as an entity, with bank, account and document identifiers, several
 * dates, amounts, vehicle details and a chain of IDGestao columns. It has six navigation
 * properties to related rows. Unlike Movimentacoes_em_Cartoes_de_Credito, it has no navigation to
 * Movimentacoes. It holds data only.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Movimentacoes_em_Cheques
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Agência and Banco allow six characters, Conta_Corrente fifteen and CPF_CGC eighteen. A
        /// longer value fails validation.
        /// </summary>
        [StringLength(6)]
        public string Agência { get; set; }
        [StringLength(6)]
        public string Banco { get; set; }
        public Nullable<int> Código_Venda { get; set; }
        [StringLength(15)]
        public string Conta_Corrente { get; set; }
        [StringLength(18)]
        public string CPF_CGC { get; set; }
        /// <summary>
        /// The six date columns are independently nullable, and nothing here orders them, so a
        /// Data_Compensado earlier than Data_Movimento is not rejected.
        /// </summary>
        public Nullable<System.DateTime> Data_Compensado { get; set; }
        public Nullable<System.DateTime> Data_Devolvido { get; set; }
        public Nullable<System.DateTime> Data_Factory { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        public Nullable<System.DateTime> Data_Pagamento { get; set; }
        public Nullable<System.DateTime> Data_Vencimento { get; set; }
        public Nullable<int> Dias_Factory { get; set; }
        [StringLength(6)]
        public string Factory { get; set; }
        public Nullable<bool> Juro_Capitalizado { get; set; }
        [StringLength(6)]
        public string Número_Cheque { get; set; }
        public Nullable<int> Número_Cupom_Fiscal { get; set; }
        public Nullable<int> Número_Documento { get; set; }
        [StringLength(12)]
        public string Plano_Conta { get; set; }
        [StringLength(20)]
        public string Origem { get; set; }
        /// <summary>
        /// Percentual_Factory is a double, while Valor, Valor_Juros_Factory and
        /// Valor_Líquido_Factory are money decimals with four decimal places.
        /// </summary>
        public Nullable<double> Percentual_Factory { get; set; }
        public Nullable<int> Remessa { get; set; }
        /// <summary>
        /// Holds at most one character.
        /// </summary>
        [StringLength(1)]
        public string Tipo { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Juros_Factory { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Líquido_Factory { get; set; }
        [StringLength(40)]
        public string CMC7 { get; set; }
        /// <summary>
        /// S008_ID is a two-character string, while T006_ID below is a nullable int.
        /// </summary>
        [StringLength(2)]
        public string S008_ID { get; set; }
        [StringLength(3)]
        public string Compensado_CC { get; set; }
        public Nullable<System.DateTime> Data_Custodia { get; set; }
        public Nullable<System.DateTime> Data_EnvioParaCobranca { get; set; }
        [StringLength(6)]
        public string FuncionarioID { get; set; }
        public bool IsSelecionar { get; set; }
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
        /// <summary>
        /// IDGestao, IDGestaoLast and IDGestaoLast2 through IDGestaoLast10 are eleven separate
        /// nullable columns, not a collection. A search for one id across them must test each
        /// column.
        /// </summary>
        public Nullable<int> IDGestao { get; set; }
        public Nullable<int> IDGestaoLast { get; set; }
        public bool IsUtilizadoComoFP { get; set; }
        public Nullable<int> IDGestaoLast2 { get; set; }
        public Nullable<int> IDGestaoLast3 { get; set; }
        public Nullable<int> IDGestaoLast4 { get; set; }
        public Nullable<int> IDGestaoLast5 { get; set; }
        public Nullable<int> IDGestaoLast6 { get; set; }
        public Nullable<int> IDGestaoLast7 { get; set; }
        public Nullable<int> IDGestaoLast8 { get; set; }
        public Nullable<int> IDGestaoLast9 { get; set; }
        public Nullable<int> IDGestaoLast10 { get; set; }
        [StringLength(6)]
        public string IDCliente { get; set; }
        public Nullable<bool> IsPDVChecked { get; set; }
        [StringLength(6)]
        public string FuncionarioIDCobranca { get; set; }
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Clientes Clientes { get; set; }
        public virtual Contas_Correntes Contas_Correntes { get; set; }
        public virtual Funcionarios Funcionarios { get; set; }
        /// <summary>
        /// Funcionarios and FuncionariosCobranca share a type but are separate relationships, so
        /// they may reference different rows.
        /// </summary>
        public virtual Funcionarios FuncionariosCobranca { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
