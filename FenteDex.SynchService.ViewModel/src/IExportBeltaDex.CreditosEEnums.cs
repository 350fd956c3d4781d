/*
 * Collects credit rows not yet exported and declares the catalog of synchronized tables used by
 * IExportBeltaDex. Creditos selects up to TakeMax rows from Créditos whose SynchExport_Stamp is
 * null, highest Código first. It returns those entities as a list and, through its ref parameter,
 * a delimited string of their Synch_ID keys. EnumSynch numbers each synchronized source table and
 * attaches a SynchAtt holding its table, key column, trigger and web-service names. EnumSynchAux
 * carries the same kind of attribute for entries kept apart from that list.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;

#endregion

namespace FenteDex.SynchService.ViewModel {
    public partial class IExportBeltaDex : IExport {
        /// <summary>
        /// The caller gets two results from the same query: the returned list of Créditos entities
        /// and, in id, their Synch_ID keys, each followed by Base.ConstDelSynch. With rows g1 and
        /// g2, id becomes g1, delimiter, g2, delimiter, so the string ends with a delimiter
        /// whenever any row exists. With no pending rows, id has no keys and the list has no items.
        /// </summary>
        private IList Creditos(DBModel model, ref string id) {
            var ids = new StringBuilder();
            // The query is deferred and reaches the database only when enumerated below. The null
            // SynchExport_Stamp filter keeps rows not yet stamped, and ordering by Código
            // descending before Take makes TakeMax keep the highest codes. For example, with codes
            // 1 to 10 and TakeMax 3, the batch is 10, 9 and 8.
            IQueryable<Créditos> cred = (from x in model.Créditos where x.SynchExport_Stamp == null orderby x.Código descending select x).Take(TakeMax);
            // AsEnumerable makes the cd constructor run in memory on materialized entities instead
            // of being translated to SQL; ToList executes the query at this point.
            List<cd<Guid, int, string, decimal?, decimal?, int?>> credc = (from b in cred.AsEnumerable() select new cd<Guid, int, string, decimal?, decimal?, int?>(b.Synch_ID, b.Código, b.CPF_CGC, b.Valor_Prazo, b.Valor_Vista, b.IDGestao)).ToList();
            // Only the Synch_ID of each projected item is read in this loop.
            foreach(cd<Guid, int, string, decimal?, decimal?, int?> s in credc) {
                // Synch_ID is a Guid, so AppendFormat writes its default string form; the
                // delimiter is appended after every key, the last one included.
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }
            // id is assigned only after the loop, so if the query throws, the caller's string
            // keeps its previous value.
            id = ids.ToString();
            // ToList enumerates cred a second time, running the query again instead of reusing
            // credc, and the entities go back as a non-generic IList.
            return cred.ToList();
        }

        /// <summary>
        /// Every member is given an explicit value, running without gaps from 0 to 31. Its SynchAtt
        /// pairs a Display label with the source Table, the ColPk key column, a Trigger name and a
        /// WS name. Every member keyed on Synch_ID also sets IsCreateID.
        /// </summary>
        private enum EnumSynch {
            /// <summary>
            /// Key 0 sets no Trigger, TgFilterUpdt or flags, only the table, its S023_Id key and
            /// the WS name.
            /// </summary>
            [SynchAtt(Display = "Remoção de registros", Table = "S023_Movimentacao_Sincronizada", ColPk = "S023_Id", WS = "ClearRegsPdv")]
            RemocaoDeRegistros = 0,
            /// <summary>
            /// TgFilterUpdt is a composite format string: {3} is replaced by the fourth argument
            /// supplied where the string is formatted, so the text is not usable as SQL until that
            /// is done.
            /// </summary>
            [SynchAtt(Display = "Creditos Recebidos", Table = "Créditos Recebidos", ColPk = "Synch_ID", Trigger = "_CreditosRecebidos_SSBeltaDexRep", IsAddTgDel = true, WS = "CreditosRecebidosPdv", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            RecebimentosCreditos = 1,
            [SynchAtt(Display = "Creditos Recebidos - CC", Table = "CreditosRecebidos_CC", ColPk = "Synch_ID", Trigger = "_CreditosRecebidosCC_SSBeltaDexRep", IsAddTgDel = true, WS = "CreditosRecebidosContaCorrentePdv", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            CreditosGeradosRecebidos = 2,
            [SynchAtt(Display = "Creditos - Saldos", Table = "Créditos", ColPk = "Synch_ID", Trigger = "_Creditos_SSBeltaDexRep", IsAddTgDel = true, WS = "CreditosPdv", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            CreditosGerados = 3,
            /// <summary>
            /// The Principal entries at keys 4 to 7 key on Código and set none of IsAddTgDel,
            /// IsCreateID or TgFilterUpdt.
            /// </summary>
            [SynchAtt(Display = "Produtos - Saldo Principal", Table = "Produtos", ColPk = "Código", Trigger = "_Produtos_SSBeltaDexRep", WS = "PrincipalProdutosSaldo")]
            SaldoPrincipalProdutos = 4,
            [SynchAtt(Display = "Clientes - Saldo Principal", Table = "Clientes", ColPk = "Código", Trigger = "_Clientes_SSBeltaDexRep", WS = "PrincipalClientesSaldo")]
            SaldoPrincipalClientes = 5,
            /// <summary>
            /// Tanques sets Trigger to an empty string, whereas key 0 leaves Trigger unset and
            /// every other entry names one.
            /// </summary>
            [SynchAtt(Display = "Tanques - Saldo Principal", Table = "Tanques", ColPk = "Código", Trigger = "", WS = "PrincipalTanquesSaldo")]
            SaldoPrincipalTanques = 6,
            [SynchAtt(Display = "Bombas - Encerrantes", Table = "Bombas", ColPk = "Código", Trigger = "_Bombas_SSBeltaDexRep", WS = "PrincipalBombasEncerrantes")]
            BombasEncerrantes = 7,
            [SynchAtt(Display = "Impressora Fiscal", Table = "Impressoras Fiscais", ColPk = "Synch_ID", Trigger = "_ImpressorasFiscais_SSBeltaDexRep", IsAddTgDel = true, WS = "ImpressoraFiscal", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            Ecf = 8,
            [SynchAtt(Display = "Movimentação de Caixas", Table = "Movimentações", ColPk = "Synch_ID", Trigger = "_Movimentacoes_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesCaixa", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoDeCaixa = 9,
            [SynchAtt(Display = "Movimentação de Abastecimentos", Table = "Movimentações em Vendas - Automação", ColPk = "Synch_ID", Trigger = "_MovimentoAutomacao_SSBeltaDexRep", IsAddTgDel = true, WS = "Abastecimentos", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoEmVendasAutomacao = 10,
            [SynchAtt(Display = "Sangria/Reforço", Table = "L001_SangriaSuprimento_MovimentacoesDeCaixa", ColPk = "Synch_ID", Trigger = "_SangriaSuprimento_SSBeltaDexRep", IsAddTgDel = true, WS = "SangriaOuReforco", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            SangriaReforco = 11,
            [SynchAtt(Display = "Movimentação de Vendas", Table = "Movimentações em Vendas", ColPk = "Synch_ID", Trigger = "_MovimentacoesVendas_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesEmVendas", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoEmVendas = 12,
            [SynchAtt(Display = "Contas a Receber", Table = "Contas a Receber", ColPk = "Synch_ID", Trigger = "_ContasReceber_SSBeltaDexRep", IsAddTgDel = true, WS = "ContasAReceber", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            ContasReceber = 13,
            [SynchAtt(Display = "Cupom Fiscal Cancelamentos", Table = "Movimentacoes_CancelamentosNaECF", ColPk = "Synch_ID", Trigger = "_MovimentoCancelamentoECF_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesEmVendasCancelamento", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoCancelamentosEcf = 14,
            [SynchAtt(Display = "Despesas", Table = "Despesas", ColPk = "Synch_ID", Trigger = "_Despesas_SSBeltaDexRep", IsAddTgDel = true, WS = "Despesas", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            Despesas = 15,
            [SynchAtt(Display = "Controle Bancário", Table = "Controle Bancário", ColPk = "Synch_ID", Trigger = "_ControleBancario_SSBeltaDexRep", IsAddTgDel = true, WS = "ControleBancario", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            ControleBancario = 16,
            /// <summary>
            /// Display and Table are both Mapa Resumo while the member is named MeioPagtoXCaixa, so
            /// lookups by member name and by attribute text use different words for this entry.
            /// </summary>
            [SynchAtt(Display = "Mapa Resumo", Table = "Mapa Resumo", ColPk = "Synch_ID", Trigger = "_MapaResumo_SSBeltaDexRep", IsAddTgDel = true, WS = "MapaResumo", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MeioPagtoXCaixa = 17,
            [SynchAtt(Display = "Meios de Pagamento", Table = "T001_MeiosDePagtoUtilizadosNaECF", ColPk = "Synch_ID", Trigger = "_MeiosPgtos_SSBeltaDexRep", IsAddTgDel = true, WS = "MeiosDePagamento", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MeiosDePagamento = 18,
            [SynchAtt(Display = "Documentos Emitidos", Table = "T005_DocumentosEmitidosNoECF", ColPk = "Synch_ID", Trigger = "_DocsEmitidos_SSBeltaDexRep", IsAddTgDel = true, WS = "DocumentosEmitidosNaEcf", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            DocumentosEmitidos = 19,
            [SynchAtt(Display = "Movimentação de Cartões", Table = "Movimentações em Cartões de Crédito", ColPk = "Synch_ID", Trigger = "_MovimentoCartaoCredito_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesCartaoCreditoOuDebito", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoCartoes = 20,
            [SynchAtt(Display = "Movimentação de Cheques", Table = "Movimentações em Cheques", ColPk = "Synch_ID", Trigger = "_MovimentoCheque_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesCheque", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoCheques = 21,
            /// <summary>
            /// Keyed on CPF_CGC rather than Synch_ID, this is the only IsAddTgDel entry that omits
            /// IsCreateID.
            /// </summary>
            [SynchAtt(Display = "Movimentação de Cheques Acumulado", Table = "Movimentações em Cheques - Acumulado", ColPk = "CPF_CGC", Trigger = "_MovimentoChequeAcumulado_SSBeltaDexRep", IsAddTgDel = true, WS = "MovimentacoesChequeAcumulado", TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoChequesAcumulado = 22,
            [SynchAtt(Display = "Saldo de Produto", Table = "Saldo em Estoque - Produtos", ColPk = "Synch_ID", Trigger = "_SaldoProdutos_SSBeltaDexRep", IsAddTgDel = true, WS = "SaldoProdutos", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            SaldoProdutos = 23,
            [SynchAtt(Display = "Saldo de Combustivel", Table = "Saldo em Estoque - Combustíveis", ColPk = "Synch_ID", Trigger = "_SaldoCombustivel_SSBeltaDexRep", IsAddTgDel = true, WS = "SaldoCombustivel", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            SaldoPrincipalCombustivel = 24,
            [SynchAtt(Display = "Terceiros", Table = "Terceiros - Abastecimentos", ColPk = "Synch_ID", Trigger = "_TerceirosAbastecimentos_SSBeltaDexRep", IsAddTgDel = true, WS = "TerceirosAbastecimentos", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            MovimentacaoDeContasTerceiros = 25,
            [SynchAtt(Display = "Notas Fiscais Eletronicas", Table = "NotasFiscais_Movimentos", ColPk = "Synch_ID", Trigger = "_NotasFiscaisMovimentos_SSBeltaDexRep", IsAddTgDel = true, WS = "NotaFiscalEletronica", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            NotaFiscal = 26,
            [SynchAtt(Display = "Descontinuidade de Encerrante", Table = "L004_IntervencoesTecnicasEmBombas", ColPk = "Synch_ID", Trigger = "_Intervencoes_SSBeltaDexRep", IsAddTgDel = true, WS = "DescontinuidadeDeEncerrante", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            DescontinuidadeEncerrante = 27,
            [SynchAtt(Display = "Lacres Utilizado na Bomba", Table = "L005_LacresUtilizadosEmBombas", ColPk = "Synch_ID", Trigger = "_LacreUtilizados_SSBeltaDexRep", IsAddTgDel = true, WS = "LacresUtilizados", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            LacresUtilizados = 28,
            [SynchAtt(Display = "Lacres Removidos da Bomba", Table = "L014_LacresRemovidosEmBombas", ColPk = "Synch_ID", Trigger = "_LacreRemovidos_SSBeltaDexRep", IsAddTgDel = true, WS = "LacresRemovidos", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            LacresRemovidos = 29,
            [SynchAtt(Display = "Imagem Meio de Pgto", Table = "T011_ImagemDosMeiosDePagtoUtilizados", ColPk = "Synch_ID", Trigger = "_ImagemMeiosPgtos_SSBeltaDexRep", IsAddTgDel = true, WS = "ImagemMeiosPagamento", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            ImagemMeiosPagamentos = 30,
            /// <summary>
            /// ImagemMeiosTrocos is the last member, so 31 is the highest EnumSynch value.
            /// </summary>
            [SynchAtt(Display = "Imagem Meio de Troco", Table = "T012_ImagemDosMeiosDeTrocoUtilizados", ColPk = "Synch_ID", Trigger = "_ImagemMeiosTrocos_SSBeltaDexRep", IsAddTgDel = true, WS = "ImagemMeiosDeTroco", IsCreateID = true, TgFilterUpdt = "IF NOT(UPDATE({3}))")]
            ImagemMeiosTrocos = 31
        }

        /// <summary>
        /// Both members have the value 0, so casting 0 to EnumSynchAux or calling ToString on it
        /// cannot tell NotaFiscalCliente from KeepRegisters. Only the NotaFiscalCliente field
        /// carries a SynchAtt, so reading attributes through the KeepRegisters field finds none.
        /// </summary>
        private enum EnumSynchAux {
            /// <summary>
            /// Unlike the EnumSynch entries, this one sets no Trigger, WS or TgFilterUpdt, only the
            /// display label, the table, the Synch_ID key and IsCreateID.
            /// </summary>
            [SynchAtt(Display = "Nota Fiscal Cliente", Table = "NotasFiscais_Clientes", ColPk = "Synch_ID", IsCreateID = true)]
            NotaFiscalCliente = 0,
            // The id files of key 0 (RemocaoDeRegistros) are deletions of S023_Movimentacao_Sincronizada.
            KeepRegisters = 0
        }
    }
}
