/*
 * Gathers records that still lack an export stamp from two tables of the DBModel, ECF cancellation
 * movements and cash-register movements, and shapes each one into an anonymous row. Each method
 * takes at most TakeMax records and returns the rows as a non-generic IList. Through the ref
 * parameter, each method also reports a string of every returned Synch_ID, each one followed by
 * Base.ConstDelSynch. The rows and that string are in the same order, so a caller can pair them.
 * The cash-register method also nests each movement's readings and tanks inside its row.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FenteDex.SynchService.ModelPdv;

#endregion

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// Reads at most TakeMax unexported cancellations, highest IDCancelamentoECF first, and
        /// overwrites id with their Synch_IDs. When nothing is pending, it returns an empty list
        /// and sets id to an empty string.
        /// </summary>
        private IList MovimentacaoCancelamentosEcf(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
            // Filter, order and limit are chained before anything is materialized, so only the
            // TakeMax highest IDs among unstamped rows come back. For example, with TakeMax 2 and
            // pending IDs 4, 9 and 6, the batch holds 9 then 6, and 4 waits for a later call.
            var query =
                model.Movimentacoes_CancelamentosNaECF.Where(a => a.SynchExport_Stamp == null)
                    .OrderByDescending(a => a.IDCancelamentoECF)
                    .Take(TakeMax);

            // The projection is composed onto the query and runs when ToList is called. The result
            // is a list of anonymous objects whose type has no name outside this method, which is
            // why the method returns an IList.
            var rows =
                (from b in query
                    select new
                        {
                            // Synch_ID is the value written into id for this row.
                            b.Synch_ID,
                            b.COO,
                            b.DataHora_Movimento,
                            b.Historico,
                            b.IDCaixa,
                            b.IDCancelamentoECF,
                            b.IDECF,
                            b.IsCancelamentoDeItemDeCF,
                            b.S001_ID,
                            b.Valor,
                            b.CCF
                        }).ToList();
            // Every ID is followed by the delimiter, including the last one: IDs 9 and 6 with
            // delimiter D give "9D6D".
            foreach (var tabela in rows)
            {
                ids.AppendFormat("{0}{1}", tabela.Synch_ID, Base.ConstDelSynch);
            }
            // The ref string is assigned only after the loop, once every row has added its ID.
            id = ids.ToString();
            return rows;
        }

        /// <summary>
        /// Reads at most TakeMax unexported cash-register movements, lowest Código first, and sets
        /// id the same way as the cancellation method. For example, pending codes 12, 3 and 8 with
        /// TakeMax 2 give 3 and then 8.
        /// </summary>
        private IList MovimentacaoDeCaixa(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
            // ToList runs right after Take, so the entities are loaded first. The projection
            // below, including the nested child lists, is then built in memory over those loaded
            // movements.
            var ret =
                (from b in model.Movimentações.Where(a => a.SynchExport_Stamp == null).OrderBy(a => a.Código).Take(TakeMax).ToList()
                    select new
                        {
                            b.Synch_ID,
                            b.Código,
                            b.Bloqueado,
                            b.Caixa,
                            b.Data_Abertura,
                            b.Data_Fechamento,
                            b.Hora_Abertura,
                            b.Hora_Fechamento,
                            b.Responsável,
                            b.Saldo_Caixa_Anterior,
                            b.Saldo_Caixa_Seguinte,
                            b.Valor_Acrescimos,
                            b.Valor_Acrescimos_Recebimentos,
                            b.Valor_Acrescimos_Vendas,
                            b.Valor_Cartões,
                            b.Valor_Cheques_A_Prazo,
                            b.Valor_Cheques_A_Vista,
                            b.Valor_Cheques_Troco,
                            b.Valor_Combustíveis,
                            b.Valor_Créditos,
                            b.Valor_Depósitos,
                            b.Valor_Descontos,
                            b.Valor_Descontos_Recebimentos,
                            b.Valor_Descontos_Vendas,
                            b.Valor_Descontos_Vendas_Automático,
                            b.Valor_Devoluções,
                            b.Valor_Dinheiro,
                            b.Valor_Diferença_Caixa,
                            b.Valor_Diferença_Devoluções,
                            b.Valor_Entrada_Extra,
                            b.Valor_Pagtos_Créditos,
                            b.Valor_Pagtos_Despesas,
                            b.Valor_Produtos,
                            b.Valor_Recebimentos,
                            b.Valor_Requisições,
                            b.Valor_Retiradas_Cheques,
                            b.Valor_Retiradas_Dinheiro,
                            b.Valor_Ticket,
                            b.Valor_Ticket_Abastecimento,
                            b.Valor_Ticket_Alimentação,
                            b.Valor_Transferências,
                            b.Valor_Vales_Clientes,
                            b.Valor_Vales_Fretes,
                            b.Valor_Vendas_Créditos,
                            b.Valor_Descontos_CupomComplementar,
                            b.Valor_Descontos_ClienteEspecial,
                            b.Valor_Acrescimos_ClienteEspecial,
                            b.IsLeituraDeCombustiveis,
                            b.IsDiferencaAcrescimo,
                            b.IsDiferencaDesconto,
                            b.IsDiferencaLeituras,
                            b.IsDiferencaDinheiro,
                            b.IsDiferencaTickets,
                            b.IsDiferencaSdoProximoCaixa,
                            b.IsDiferencaSdoCaixaAnterior,
                            b.IsDiferencaDifDevolucoes,
                            b.IsDiferencaChequesRecebidos,
                            b.IsDiferencaCreditosRecebidos,
                            b.IsDiferencaPagtoDespesas,
                            b.IsDiferencaReforcoDeCaixa,
                            b.IsDiferencaSangriaDeCaixa,
                            b.IsDiferencaCartoes,
                            b.IsDiferencaRecebimentos,
                            b.IsDiferencaChequesTroco,
                            b.IsDiferencaValesFrete,
                            b.IsDiferencaVendasComCreditos,
                            b.IsDiferencaValesClientes,
                            b.IsDiferencaRequisicoes,
                            b.IsDiferencaProdutos,
                            b.IsDiferencaABTerceiros,
                            b.IsDiferencaPagtosComCreditos,
                            b.IsDiferencaPagtosComDepositos,
                            b.Observacoes,
                            b.IsDiferencaCabecalho,
                            Leituras =
                                from c in b.L021_MC_Leituras.ToList()
                                    select new
                                        {
                                            // Leituras has one entry per item of L021_MC_Leituras.
                                            // The ToList on that collection runs while each outer
                                            // row is built, but this inner select stays deferred
                                            // until the row's Leituras is enumerated.
                                            c.IDCaixa,
                                            c.IDProduto,
                                            c.L021_Abertura,
                                            c.L021_Afericao,
                                            c.L021_CM,
                                            c.L021_Combustivel,
                                            c.L021_Fechamento,
                                            c.L021_IDBico,
                                            c.L021_IDBomba,
                                            c.L021_IDTanque,
                                            c.L021_IsDiferenca,
                                            c.L021_TanqueLMC,
                                            c.L021_VolumeVendido,
                                            c.L021_VPL
                                        },
                            Tanques =
                                from c in b.L022_MC_Tanques.ToList()
                                    select new
                                        {
                                            // Tanques carries only the register, product and tank
                                            // identifiers from L022_MC_Tanques, and it is built in
                                            // the same deferred way as Leituras.
                                            c.IDCaixa,
                                            c.IDProduto,
                                            c.L022_IDTanque
                                        }
                        }).ToList();

            // Builds the same kind of ID string as the other method: the Synch_IDs in row order,
            // each followed by Base.ConstDelSynch.
            foreach (var tabela in ret)
            {
                ids.AppendFormat("{0}{1}", tabela.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            // ret is already a list; ToList returns a new list with the same rows, which reaches
            // the caller typed as IList.
            return ret.ToList();
        }
    }
}
