/*
 * Declares sixty-four get-only string properties, repeating all seven names from IModel without
 * inheriting from it. A class implementing both interfaces can meet each shared name with one
 * public property, because the signatures match. Callers can only read these values; implementers
 * decide what each one returns.
 */
namespace FenteDex.DatabaseConversion.ViewModel
{
    public interface IModelTS
    {
        string Plano_Contas { get; }
        string Clientes { get; }
        string Bancos { get; }
        string Fornecedores { get; }
        string Funcionarios { get; }
        string Grupos { get; }
        string SubGrupos { get; }
        /// <summary>
        /// GruposTicket and SubGruposTicket are separate members from Grupos and SubGrupos, so each
        /// needs its own getter.
        /// </summary>
        string GruposTicket { get; }
        string SubGruposTicket { get; }
        string Produtos { get; }
        string Empresa { get; }
        string UnidadesMedida { get; }
        string Tanques { get; }
        string BicosBombas { get; }
        string Turnos { get; }
        string ContaCorrente { get; }
        string Cargos { get; }
        string CartoesCredito { get; }
        string ModNotaFiscal { get; }
        string ModBoletoBancario { get; }
        string ImpressoraFiscal { get; }
        string C004_IdentFID { get; }
        string R001_CFOP { get; }
        string ContasPagar { get; }
        string ContasReceber { get; }
        string NFCombustivel { get; }
        string NFProduto { get; }
        string NFCombustivel_Lista { get; }
        string NFProduto_Lista { get; }
        string Movimentacoes { get; }
        string LMC { get; }
        /// <summary>
        /// LMC_009 through LMC_013 are five members distinct from LMC.
        /// </summary>
        string LMC_009 { get; }
        string LMC_010 { get; }
        string LMC_011 { get; }
        string LMC_012 { get; }
        string LMC_013 { get; }
        string Balancete { get; }
        string ControleBancario { get; }
        string BalanceteBloqueado { get; }
        string BalanceteConfiguracao { get; }
        string Creditos { get; }
        string Creditos_Rec { get; }
        string Creditos_Rec_CC { get; }
        string Creditos_Rec_ID { get; }
        string Despesas { get; }
        string FuncionariosPagamento { get; }
        string MovCartaoCredito { get; }
        string MovimentacaoCheques { get; }
        string MovimentacaoCreditos { get; }
        string SaldoProdutosCaixa { get; }
        string SaldoTanquesCaixa { get; }
        string SaldoProdutos { get; }
        string SaldoTanques { get; }
        string MovimentacaoVendas { get; }
        string MovimentacaoVendasAutomacao { get; }
        string CodigoGestao { get; }
        string T006_CupomNominal { get; }
        string CodigoVenda { get; }
        string S001_Usuario { get; }
        string S005_Perm_Recurso { get; }
        string S006_Perm_Modulos { get; }
        /// <summary>
        /// R004_ContasPagar, R005_ContasReceber and R006_Creditos are distinct from ContasPagar,
        /// ContasReceber and Creditos; implementers supply each one separately.
        /// </summary>
        string R004_ContasPagar { get; }
        string R005_ContasReceber { get; }
        string R006_Creditos { get; }
    }
}
