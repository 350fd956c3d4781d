/*
 * Entity Framework mapping for table Movimentações em Cheques. Each row is one cheque with bank
 * data, issue, due, paid, returned and custody dates, amounts, CMC7, vehicle data and a T006 link.
 * It carries IDGestao plus ten fixed IDGestaoLast slots and both synch stamps.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações em Cheques")]
    public partial class Movimentações_em_Cheques
    {
        /// <summary>
        /// This identity key is assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Agência { get; set; }
        public string Banco { get; set; }
        public int? Código_Venda { get; set; }
        public string Conta_Corrente { get; set; }
        public string CPF_CGC { get; set; }
        public DateTime? Data_Compensado { get; set; }
        public DateTime? Data_Devolvido { get; set; }
        public DateTime? Data_Factory { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public DateTime? Data_Pagamento { get; set; }
        public DateTime? Data_Vencimento { get; set; }
        public int? Dias_Factory { get; set; }
        public string Factory { get; set; }
        public bool? Juro_Capitalizado { get; set; }
        /// <summary>
        /// The cheque number is a string, while Número_Documento is int?. Leading zeros survive in
        /// the first but not in the second.
        /// </summary>
        public string Número_Cheque { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public int? Número_Documento { get; set; }
        public string Plano_Conta { get; set; }
        public string Origem { get; set; }
        public double? Percentual_Factory { get; set; }
        public int? Remessa { get; set; }
        public string Tipo { get; set; }
        public decimal? Valor { get; set; }
        public decimal? Valor_Juros_Factory { get; set; }
        public decimal? Valor_Líquido_Factory { get; set; }
        /// <summary>
        /// This is kept as a plain string, with no length or format rule in this class.
        /// </summary>
        public string CMC7 { get; set; }
        public string S008_ID { get; set; }
        public string Compensado_CC { get; set; }
        public DateTime? Data_Custodia { get; set; }
        public DateTime? Data_EnvioParaCobranca { get; set; }
        public string FuncionarioID { get; set; }
        public bool IsSelecionar { get; set; }
        public int? T006_ID { get; set; }
        public string Placa { get; set; }
        public int? KM { get; set; }
        public string Motorista { get; set; }
        public double? Media { get; set; }
        public string Carro { get; set; }
        public double? Peso { get; set; }
        public int? IDGestao { get; set; }
        /// <summary>
        /// IDGestaoLast and IDGestaoLast2 through IDGestaoLast10 are separate nullable columns, not
        /// a list. Any code that reads or shifts them must name each property.
        /// </summary>
        public int? IDGestaoLast { get; set; }
        public bool IsUtilizadoComoFP { get; set; }
        public int? IDGestaoLast2 { get; set; }
        public int? IDGestaoLast3 { get; set; }
        public int? IDGestaoLast4 { get; set; }
        public int? IDGestaoLast5 { get; set; }
        public int? IDGestaoLast6 { get; set; }
        public int? IDGestaoLast7 { get; set; }
        public int? IDGestaoLast8 { get; set; }
        public int? IDGestaoLast9 { get; set; }
        public int? IDGestaoLast10 { get; set; }
        public string IDCliente { get; set; }
        public bool? IsPDVChecked { get; set; }
        public string FuncionarioIDCobranca { get; set; }
        /// <summary>
        /// This row has both stamp columns, and each one is nullable by itself.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public string Caixa { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        /// <summary>
        /// This is virtual for EF6 lazy loading. T006_ID is nullable, so the reference can be null.
        /// </summary>
        public virtual T006_CupomNominalPorMovimento T006_CupomNominalPorMovimento { get; set; }
    }
}
