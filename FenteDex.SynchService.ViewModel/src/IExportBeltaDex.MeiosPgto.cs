/*
 * Gathers payment-method rows not yet exported for synchronisation and returns them as lightweight
 * projections with the linked sale header, if any. The identifiers of the returned rows are
 * written to the caller through a reference parameter, so the caller can know which rows the batch
 * covers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Threading;
using Newtonsoft.Json;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.ServicesInfo;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        #region Métodos Privados
        private IList MeiosPgto(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
            // Only rows with no export stamp are pending; ordering by descending T001_ID means
            // that when more than TakeMax are pending, the highest IDs go first.
            var lista = (from b in model.T001_MeiosDePagtoUtilizadosNaECF.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.T001_ID).Take(TakeMax)
                         select new
                         {
                             b.Synch_ID,
                             b.IDECF,
                             b.IDVenda,
                             b.T001_ID,
                             b.T001_COO,
                             b.T001_CCF,
                             b.T001_GNF,
                             b.T001_FormaPagto,
                             b.T001_ComplementoFormaPagto,
                             b.T001_Valor,
                             b.T001_Denominacao,
                             b.T001_DataMovimento,
                             b.T001_IsEstornado,
                             Códigos_de_Vendas = b.Códigos_de_Vendas == null ? null : new
                             {
                                 b.Códigos_de_Vendas.Código,
                                 b.Códigos_de_Vendas.Caixa,
                                 b.Códigos_de_Vendas.Data_Abertura,
                                 b.Códigos_de_Vendas.Data_Fechamento,
                                 b.Códigos_de_Vendas.IDECF,
                                 b.Códigos_de_Vendas.C013_ID
                             }

                         }).ToList();

            // The delimiter follows every id, so ids 5 and 9 give "5", delimiter, "9", delimiter,
            // with a trailing delimiter.
            foreach (var s in lista)
            {
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }

            // On an empty batch the caller gets an empty string.
            id = ids.ToString();
            return lista.ToList();
        }                

        #endregion
    }
}
