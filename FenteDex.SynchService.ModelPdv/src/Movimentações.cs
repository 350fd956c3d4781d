/*
 * Entity Framework mapping for table Movimentações, one row per cash session keyed by identity
 * Código. It holds opening and closing dates and hours, carried balances, many nullable decimal
 * totals, a set of IsDiferenca flags, and SynchExport_Stamp and Synch_ID. Virtual collections
 * expose the related L021_MC_Leituras and L022_MC_Tanques rows.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações")]
    public partial class Movimentações
    {
        /// <summary>
        /// This identity key is assigned by the database on insert and read back after SaveChanges.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public bool? Bloqueado { get; set; }
        public string Caixa { get; set; }
        /// <summary>
        /// Dates and hours are kept in separate nullable DateTime columns. Nothing in this class
        /// combines them into a single moment.
        /// </summary>
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        public DateTime? Hora_Abertura { get; set; }
        public DateTime? Hora_Fechamento { get; set; }
        public string Responsável { get; set; }
        /// <summary>
        /// All of these totals are nullable decimals. Lifted arithmetic turns the whole result null
        /// if any operand is null: Valor_Dinheiro 100 plus Valor_Cartões null gives null. Apply ??
        /// 0 to each operand before summing.
        /// </summary>
        public decimal? Saldo_Caixa_Anterior { get; set; }
        public decimal? Saldo_Caixa_Seguinte { get; set; }
        public decimal? Valor_Acrescimos { get; set; }
        public decimal? Valor_Acrescimos_Recebimentos { get; set; }
        public decimal? Valor_Acrescimos_Vendas { get; set; }
        public decimal? Valor_Cartões { get; set; }
        public decimal? Valor_Cheques_A_Prazo { get; set; }
        public decimal? Valor_Cheques_A_Vista { get; set; }
        public decimal? Valor_Cheques_Troco { get; set; }
        public decimal? Valor_Combustíveis { get; set; }
        public decimal? Valor_Créditos { get; set; }
        public decimal? Valor_Depósitos { get; set; }
        public decimal? Valor_Descontos { get; set; }
        public decimal? Valor_Descontos_Recebimentos { get; set; }
        public decimal? Valor_Descontos_Vendas { get; set; }
        public decimal? Valor_Descontos_Vendas_Automático { get; set; }
        public decimal? Valor_Devoluções { get; set; }
        public decimal? Valor_Dinheiro { get; set; }
        public decimal? Valor_Diferença_Caixa { get; set; }
        public decimal? Valor_Diferença_Devoluções { get; set; }
        public decimal? Valor_Entrada_Extra { get; set; }
        public decimal? Valor_Pagtos_Créditos { get; set; }
        public decimal? Valor_Pagtos_Despesas { get; set; }
        public decimal? Valor_Produtos { get; set; }
        public decimal? Valor_Recebimentos { get; set; }
        public decimal? Valor_Requisições { get; set; }
        public decimal? Valor_Retiradas_Cheques { get; set; }
        public decimal? Valor_Retiradas_Dinheiro { get; set; }
        public decimal? Valor_Ticket { get; set; }
        public decimal? Valor_Ticket_Abastecimento { get; set; }
        public decimal? Valor_Ticket_Alimentação { get; set; }
        public decimal? Valor_Transferências { get; set; }
        public decimal? Valor_Vales_Clientes { get; set; }
        public decimal? Valor_Vales_Fretes { get; set; }
        public decimal? Valor_Vendas_Créditos { get; set; }
        public decimal? Valor_Descontos_CupomComplementar { get; set; }
        public decimal? Valor_Descontos_ClienteEspecial { get; set; }
        public decimal? Valor_Acrescimos_ClienteEspecial { get; set; }
        public decimal? Valor_Retiradas_Cofre { get; set; }
        public bool IsLeituraDeCombustiveis { get; set; }
        /// <summary>
        /// These flags are non-nullable bools, so every flag not set explicitly is saved as false.
        /// </summary>
        public bool IsDiferencaAcrescimo { get; set; }
        public bool IsDiferencaDesconto { get; set; }
        public bool IsDiferencaLeituras { get; set; }
        public bool IsDiferencaDinheiro { get; set; }
        public bool IsDiferencaTickets { get; set; }
        public bool IsDiferencaSdoProximoCaixa { get; set; }
        public bool IsDiferencaSdoCaixaAnterior { get; set; }
        public bool IsDiferencaDifDevolucoes { get; set; }
        public bool IsDiferencaChequesRecebidos { get; set; }
        public bool IsDiferencaCreditosRecebidos { get; set; }
        public bool IsDiferencaPagtoDespesas { get; set; }
        public bool IsDiferencaReforcoDeCaixa { get; set; }
        public bool IsDiferencaSangriaDeCaixa { get; set; }
        public bool IsDiferencaCartoes { get; set; }
        public bool IsDiferencaRecebimentos { get; set; }
        public bool IsDiferencaChequesTroco { get; set; }
        public bool IsDiferencaValesFrete { get; set; }
        public bool IsDiferencaVendasComCreditos { get; set; }
        public bool IsDiferencaValesClientes { get; set; }
        public bool IsDiferencaRequisicoes { get; set; }
        public bool IsDiferencaProdutos { get; set; }
        public bool IsDiferencaABTerceiros { get; set; }
        public bool IsDiferencaPagtosComCreditos { get; set; }
        public bool IsDiferencaPagtosComDepositos { get; set; }
        public bool IsDiferencaCabecalho { get; set; }
        public bool IsIndividualizado { get; set; }
        public bool IsRemovedDC { get; set; }
        public bool IsCaixaEmFechamento { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// These are virtual so EF6 can lazy-load them. No ForeignKey attribute here names the
        /// joining columns; L021 and L022 key on IDCaixa.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<L021_MC_Leituras> L021_MC_Leituras { get; set; }
        public virtual System.Collections.Generic.ICollection<L022_MC_Tanques> L022_MC_Tanques { get; set; }
        public string Observacoes { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
