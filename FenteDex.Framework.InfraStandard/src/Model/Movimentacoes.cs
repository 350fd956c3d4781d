/*
 * Holds one entity record with opening and closing dates and times, previous and next balances, a
 * long list of per-category money totals, a set of boolean flags, and eleven child collections
 * that link related rows to it. The only logic is the constructor, which gives each of those
 * collections an empty HashSet so a new instance can take children before anything is loaded.
 * Every money total is a nullable decimal, so code that sums them must treat null apart from zero.
 * Nothing here computes or checks any total against another.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Movimentacoes
    {
        /// <summary>
        /// Gives each navigation collection an empty HashSet. Without this, a new instance's
        /// collections would be null and the first Add would throw NullReferenceException.
        /// HashSet.Add returns false and stores nothing when an equal element is already present.
        /// The setters stay public, so a caller can still replace a collection with null later.
        /// </summary>
        public Movimentacoes()
        {
            this.Codigos_de_Vendas = new HashSet<Codigos_de_Vendas>();
            this.Contas_a_Receber = new HashSet<Contas_a_Receber>();
            this.L021_MC_Leituras = new HashSet<L021_MC_Leituras>();
            this.L022_MC_Tanques = new HashSet<L022_MC_Tanques>();
            this.L030_MC_LivroCaixa = new HashSet<L030_MC_LivroCaixa>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            this.Movimentacoes_CancelamentosNaECF = new HashSet<Movimentacoes_CancelamentosNaECF>();
            this.S009_MediaDeConsumoPorPlaca = new HashSet<S009_MediaDeConsumoPorPlaca>();
            this.T011_ImagemDosMeiosDePagtoUtilizados = new HashSet<T011_ImagemDosMeiosDePagtoUtilizados>();
            this.T012_ImagemDosMeiosDeTrocoUtilizados = new HashSet<T012_ImagemDosMeiosDeTrocoUtilizados>();
            this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
        }
    
        /// <summary>
        /// Non-nullable int, so a new instance carries 0 here until a value is assigned.
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so it has three states; a test such as Bloqueado == true treats null the same
        /// as false.
        /// </summary>
        public Nullable<bool> Bloqueado { get; set; }
        /// <summary>
        /// Validation rejects values longer than three characters, so "001" passes and "0001"
        /// fails. EF also takes this length as the column size.
        /// </summary>
        [StringLength(3)]
        public string Caixa { get; set; }
        /// <summary>
        /// The four opening and closing date and time values are separate nullable DateTime
        /// properties. Each can be null independently, and nothing here ties Data_Abertura to
        /// Hora_Abertura or orders opening before closing.
        /// </summary>
        public Nullable<System.DateTime> Data_Abertura { get; set; }
        public Nullable<System.DateTime> Data_Fechamento { get; set; }
        public Nullable<System.DateTime> Hora_Abertura { get; set; }
        public Nullable<System.DateTime> Hora_Fechamento { get; set; }
        /// <summary>
        /// Has no StringLength, unlike Caixa, so this class puts no limit on its length.
        /// </summary>
        public string Responsavel { get; set; }
        /// <summary>
        /// Every money column in this class maps to the SQL Server money type, which keeps four
        /// decimal places, so 12.5 is stored as 12.5000. Arithmetic on Nullable&lt;decimal&gt;
        /// gives null when either side is null. Valor_Dinheiro + Valor_Cartoes is therefore null if
        /// either one is unset, so use GetValueOrDefault() when summing.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Saldo_Caixa_Anterior { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Saldo_Caixa_Seguinte { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Acrescimos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Acrescimos_Recebimentos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Acrescimos_Vendas { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Cartoes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Cheques_A_Prazo { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Cheques_A_Vista { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Cheques_Troco { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Combustiveis { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Creditos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Depositos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos_Recebimentos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos_Vendas { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos_Vendas_Automatico { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Devolucoes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Dinheiro { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Diferenca_Caixa { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Diferenca_Devolucoes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Entrada_Extra { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Pagtos_Creditos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Pagtos_Despesas { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Produtos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Recebimentos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Requisicoes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Retiradas_Cheques { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Retiradas_Dinheiro { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Ticket { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Ticket_Abastecimento { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Ticket_Alimentacao { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Transferencias { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Vales_Clientes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Vales_Fretes { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Vendas_Creditos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos_CupomComplementar { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Descontos_ClienteEspecial { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Acrescimos_ClienteEspecial { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Retiradas_Cofre { get; set; }
        /// <summary>
        /// The Is* flags are non-nullable bools, so each one starts false on a new instance and its
        /// column never holds null.
        /// </summary>
        public bool IsLeituraDeCombustiveis { get; set; }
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
        /// <summary>
        /// Nullable stamp that nothing in this class sets.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
    
        /// <summary>
        /// The navigation collections are virtual, so an EF lazy-loading proxy can override them
        /// when that feature is turned on. Each one starts as the empty set from the constructor.
        /// </summary>
        public virtual ICollection<Codigos_de_Vendas> Codigos_de_Vendas { get; set; }
        public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual ICollection<L021_MC_Leituras> L021_MC_Leituras { get; set; }
        public virtual ICollection<L022_MC_Tanques> L022_MC_Tanques { get; set; }
        public virtual ICollection<L030_MC_LivroCaixa> L030_MC_LivroCaixa { get; set; }
        public virtual ICollection<Movimentacoes_CancelamentosNaECF> Movimentacoes_CancelamentosNaECF { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }
        public virtual ICollection<S009_MediaDeConsumoPorPlaca> S009_MediaDeConsumoPorPlaca { get; set; }
        public virtual ICollection<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }
        public virtual ICollection<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }
    }
}
