/*
 * Reads a batch of credit-card movement rows that have no export stamp yet and flattens each into
 * an anonymous record, nesting the linked nominal-coupon details when one exists. The method
 * returns those records as a non-generic list and, through a ref parameter, a string of their
 * Synch_ID values, each followed by a delimiter. Both outputs come from the same materialised
 * rows, so the string and the list hold the same rows in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {

        /// <summary>
        /// The string in id is overwritten, never appended to, so any value the caller passes in is
        /// lost.
        /// </summary>
        private IList MovimentacaoCartoes(DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();

            // Sorting happens before Take, so the batch is the TakeMax rows with the highest
            // Código among the unstamped ones, not an arbitrary subset. ToList runs the query
            // once, and both the loop and the return read that single result.
            var rows = (from a in model.Movimentações_em_Cartões_de_Crédito
                     where a.SynchExport_Stamp == null
                     orderby a.Código descending
                     select new
                     {
                         // Synch_ID is carried into each record because the ids string is built
                         // from it below.
                         a.Synch_ID,
                         a.Código,
                         a.Caixa,
                         a.Cartão,
                         a.Código_Venda,
                         a.Data_Abertura,
                         a.Data_Compensado,
                         a.Data_Factory,
                         a.Data_Fechamento,
                         a.Data_Movimento,
                         a.Data_Vencimento,
                         a.Dias_Factory,
                         a.Factory,
                         a.Número_Cupom_Fiscal,
                         a.Plano_Conta,
                         a.Origem,
                         a.Remessa,
                         a.Valor,
                         a.Valor_Juros_Factory,
                         a.Valor_Líquido_Factory,
                         a.IsSelecionar,
                         a.Conta_Corrente,
                         a.Plano_Conta_Juros,
                         a.T006_ID,
                         a.Placa,
                         a.KM,
                         a.Motorista,
                         a.Media,
                         a.Carro,
                         a.Peso,
                         a.IsParcela,
                         a.IDGestao,
                         a.CodigoNSU,
                         a.CodigoAUT,
                         a.NumParcela,
                         Cupom = a.T006_CupomNominalPorMovimento == null ? null : new
                         {
                             a.T006_CupomNominalPorMovimento.T006_ID,
                             a.T006_CupomNominalPorMovimento.T006_NomeCliente,
                             a.T006_CupomNominalPorMovimento.T006_Endereco,
                             a.T006_CupomNominalPorMovimento.T006_Numero,
                             a.T006_CupomNominalPorMovimento.T006_Complemento,
                             a.T006_CupomNominalPorMovimento.T006_CEP,
                             a.T006_CupomNominalPorMovimento.T006_Bairro,
                             a.T006_CupomNominalPorMovimento.T006_Telefone,
                             a.T006_CupomNominalPorMovimento.T006_UF,
                             a.T006_CupomNominalPorMovimento.T006_Municipio,
                             a.T006_CupomNominalPorMovimento.T006_CPFCNPJ,
                             a.T006_CupomNominalPorMovimento.T006_IE,
                             a.T006_CupomNominalPorMovimento.T006_Carro,
                             a.T006_CupomNominalPorMovimento.T006_KM,
                             a.T006_CupomNominalPorMovimento.T006_Placa,
                             a.T006_CupomNominalPorMovimento.T006_Media,
                             a.T006_CupomNominalPorMovimento.T006_Motorista,
                             a.T006_CupomNominalPorMovimento.IDVenda,
                             a.T006_CupomNominalPorMovimento.S010_ID,
                             a.T006_CupomNominalPorMovimento.IDNF,
                             a.T006_CupomNominalPorMovimento.T006_MensagemRodape,
                             a.T006_CupomNominalPorMovimento.T006_EMail

                         }
                     }).Take(TakeMax).ToList();


            // With no unstamped rows the loop does not run and id becomes an empty string.
            foreach (var s in rows)
            {
                // Each id is followed by the delimiter, so the string ends with one; for Synch_IDs
                // 7 and 3 and a delimiter D the result is "7D3D".
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }

            id = ids.ToString();
            // rows is already a materialised list, so this returns a copy with the same rows in the
            // same order as the ids in the string.
            return rows.ToList();
        } 
    }
}
