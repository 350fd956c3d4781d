/*
 * Maps one row of the NotasFiscais_Movimentos table for Entity Framework, keyed by a
 * database-assigned Codigo. Each row carries document data, decimal tax and total amounts, flags,
 * texts, stamps and a Synch_ID, plus navigations to T009_Nfe_Retornos and NotasFiscais_Clientes.
 * Most value columns here are non-nullable. A NULL in any of them stops the row from loading, and
 * an unset one saves as 0 or false.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("NotasFiscais_Movimentos")]
    public partial class NotasFiscais_Movimentos
    {
        /// <summary>
        /// Identity key: the database assigns it on insert, and Entity Framework reads it back
        /// after SaveChanges.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so a movement can be stored without a Codigo_Cliente value.
        /// </summary>
        public int? Codigo_Cliente { get; set; }
        public DateTime? DataHora_Movimento { get; set; }
        public string Codigo_Modelo { get; set; }
        public int Numero_Nota_Fiscal { get; set; }
        public string S010_ID { get; set; }
        public bool IsEstornado { get; set; }
        public decimal ValorBaseCalculoICMSRetido { get; set; }
        public decimal ValorICMSRetido { get; set; }
        public bool IsAgrupadoPorValorVenda { get; set; }
        /// <summary>
        /// KM is a plain int, so an unset value is saved as 0 rather than NULL.
        /// </summary>
        public int KM { get; set; }
        public string Placa { get; set; }
        public string DadosAdicionais { get; set; }
        public decimal BC_IBS { get; set; }
        public decimal VL_IBS { get; set; }
        public decimal BC_CBS { get; set; }
        public decimal VL_CBS { get; set; }
        public decimal BC_IS { get; set; }
        public decimal VL_IS { get; set; }
        public decimal ValorBaseDeCalculoDoICMS { get; set; }
        public decimal ValorDoICMS { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorSeguro { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorOutrasDespesasAcessorias { get; set; }
        public decimal ValorIPI { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
        public decimal ValorTotalDaNota { get; set; }
        public decimal ValorDePauta_VU { get; set; }
        public double ValorDePauta_TaxaDoICMS { get; set; }
        public bool IsImprimirDataHoraSaida { get; set; }
        public bool IsSelecionar { get; set; }
        public string JustificativaDeCancelamento { get; set; }
        public DateTime? DataHora_Cancelamento { get; set; }
        public bool IsNFAvulsa { get; set; }
        public string Observacao { get; set; }
        public bool IsEntrada { get; set; }
        /// <summary>
        /// A short, so values outside -32768 to 32767 do not fit.
        /// </summary>
        public short Finalidade { get; set; }
        public bool IsDenegada { get; set; }
        public string ProtocoloCancelamentoExtemporaneo { get; set; }
        public bool IsEmissaoPropria { get; set; }
        public string NFTerceiro_Serie { get; set; }
        public string NFTerceiro_Modelo { get; set; }
        public string CodigoAleatorio { get; set; }
        public string ChaveAutenticacaoFidelizacao { get; set; }
        public string JsonFidelidade { get; set; }
        public DateTime? SynchFidelidade_Stamp { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// Virtual navigations that Entity Framework may load through a proxy. No attribute on this
        /// class ties NotasFiscais_Clientes to Codigo_Cliente or names a column for
        /// T009_Nfe_Retornos.
        /// </summary>
        public virtual T009_Nfe_Retornos T009_Nfe_Retornos { get; set; }
        public virtual NotasFiscais_Clientes NotasFiscais_Clientes { get; set; }
        /// <summary>
        /// A non-nullable Guid with no generation option, so Entity Framework sends the property's
        /// current value on insert.
        /// </summary>
        public Guid Synch_ID { get; set; }
    }
}
