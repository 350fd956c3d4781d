/*
 * Collects accounts-receivable rows not yet stamped as exported, reshapes each into an anonymous
 * object that carries its own columns plus two optional related records, and returns them as a
 * list. The query runs once, when the projection is materialized, and the same results then feed
 * both the returned list and a delimited string of their Synch_ID values handed back through the
 * ref parameter. A caller therefore gets the exported rows and a matching ID list from one call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// Overwrites id with the Synch_ID of every returned row, each followed by
        /// Base.ConstDelSynch, and returns the rows as a non-generic IList; when no rows qualify,
        /// id becomes an empty string and the list is empty.
        /// </summary>
        private IList ContasReceber(DBModel model, ref string id)
        {
            // Accumulates the ID string while the results are walked below.
            StringBuilder ids = new StringBuilder();
            // Only rows whose SynchExport_Stamp is null qualify; at most 5000 are taken, those are
            // sorted by Código from highest to lowest, and at most TakeMax of them are kept.
            var lista = model.Contas_a_Receber
                        .Where(a => a.SynchExport_Stamp == null)
                        .Take(5000)
                        .OrderByDescending(a => a.Código).Take(TakeMax);
                     
            // Each related record becomes a nested object of chosen fields, or null when the row
            // has no such record, so rows without a link still come out with the same shape;
            // ToList runs the query here, once.
            var resultados = lista
                        .Select(b => new
                        {
                            b.Synch_ID,
                            b.Código,
                            b.AB,
                            b.Boleto_Bancário,
							b.Cliente,
							b.Caixa,
							b.Código_Venda,
                            b.Data_Abertura,
							b.Data_Fechamento,
							b.Data_Movimento,
							b.Data_Pagamento,
							b.Data_Vencimento,
							b.Dias_Atraso,
							b.Faturado,
							b.Histórico,
							b.Juros_Capitalizados,
							b.LI,
							b.Número_Cupom_Fiscal,
							b.Número_Documento,
							b.Número_Fatura,
							b.Origem,
							b.Percentual_Juros,
							b.PG,
							b.Tipo_Documento,
							b.Valor,
							b.Valor_Juros,
							b.Valor_Pago,
							b.NF,
							b.Número_NF,
							b.Data_Movimento_Fatura,
							b.Data_Vencimento_Fatura,
                            b.T006_ID,
                            b.Placa,
                            b.KM,
                            b.Motorista,
                            b.Media,
                            b.Carro,
                            b.Peso,
                            b.CalculoDeValeFrete,
                            b.T018_ID,
                            b.IDGestao,
                            T006_CupomNominalPorMovimento = b.T006_CupomNominalPorMovimento == null ? null : new
                            {
                                b.T006_CupomNominalPorMovimento.T006_ID,
                                b.T006_CupomNominalPorMovimento.T006_NomeCliente,
                                b.T006_CupomNominalPorMovimento.T006_Endereco,
                                b.T006_CupomNominalPorMovimento.T006_Numero,
                                b.T006_CupomNominalPorMovimento.T006_Complemento,
                                b.T006_CupomNominalPorMovimento.T006_CEP,
                                b.T006_CupomNominalPorMovimento.T006_Bairro,
                                b.T006_CupomNominalPorMovimento.T006_Telefone,
                                b.T006_CupomNominalPorMovimento.T006_UF,
                                b.T006_CupomNominalPorMovimento.T006_Municipio,
                                b.T006_CupomNominalPorMovimento.T006_CPFCNPJ,
                                b.T006_CupomNominalPorMovimento.T006_IE,
                                b.T006_CupomNominalPorMovimento.T006_Carro,
                                b.T006_CupomNominalPorMovimento.T006_KM,
                                b.T006_CupomNominalPorMovimento.T006_Placa,
                                b.T006_CupomNominalPorMovimento.T006_Media,
                                b.T006_CupomNominalPorMovimento.T006_Motorista,
                                b.T006_CupomNominalPorMovimento.IDVenda,
                                b.T006_CupomNominalPorMovimento.S010_ID,
                                b.T006_CupomNominalPorMovimento.IDNF,
                                b.T006_CupomNominalPorMovimento.T006_MensagemRodape,
                                b.T006_CupomNominalPorMovimento.T006_EMail,
                            },
                            Códigos_da_Gestão = b.Códigos_da_Gestão == null ? null : new
                            {
                                b.Códigos_da_Gestão.Código,
                                b.Códigos_da_Gestão.IsEstornado,
                                b.Códigos_da_Gestão.ComputerName,
                                b.Códigos_da_Gestão.DataHoraMovimento,
                                b.Códigos_da_Gestão.Histórico,
                                b.Códigos_da_Gestão.Origem,
                                b.Códigos_da_Gestão.S001_ID,
                                b.Códigos_da_Gestão.IsConsolidado,
                                b.Códigos_da_Gestão.Observacao,
                                b.Códigos_da_Gestão.ValorOperacao,
                                b.Códigos_da_Gestão.DataHoraSistema,
                                b.Códigos_da_Gestão.Código_Pai,
                                b.Códigos_da_Gestão.ResumoOperacao,
                                b.Códigos_da_Gestão.IsUnmaneged,
                                b.Códigos_da_Gestão.IDCaixa
                            }
                        }).ToList();
            foreach (var s in resultados)
            {
                // The delimiter follows every ID, including the last, so rows with Synch_ID 7 and
                // 9 give "7", delimiter, "9", delimiter.
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }
            // The string is assigned only after the loop, so id stays as the caller passed it
            // until the query and projection have succeeded.
            id = ids.ToString();
            // ToList copies the already materialized results into a new list without querying
            // again.
            return resultados.ToList();

        }
    }
}
