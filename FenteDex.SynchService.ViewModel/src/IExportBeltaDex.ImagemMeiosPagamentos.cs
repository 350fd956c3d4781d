/*
 * Collects payment-method records that have not been exported yet and turns them into flat
 * anonymous rows, each with an optional nested sale-code object. It also passes their sync IDs
 * back through a ref string. Only rows whose SynchExport_Stamp is null are picked, highest T011_ID
 * first, capped at TakeMax per call. The caller gets both the row list and the matching delimited
 * ID text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel

{   
   public partial class IExportBeltaDex : IExport
    {
        private IList ImagemMeiosPagamentos(DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // Descending order plus Take means that when more than TakeMax rows are pending, the
            // highest IDs go in this batch and lower ones wait for later calls.
            var pending = (from b in model.T011_ImagemDosMeiosDePagtoUtilizados where b.SynchExport_Stamp == null orderby b.T011_ID descending select b).Take(TakeMax);
            // The nested object is null when a row has no linked Códigos_de_Vendas, so consumers
            // must check it before reading its fields.
            var rows =
                pending.Select(
                    b =>
                    new
                        {
                            Synch_ID = b.Synch_ID,
                            IDCaixa = b.IDCaixa,
                            IDECF = b.IDECF,
                            IDVenda = b.IDVenda,
                            T011_CCF = b.T011_CCF,
                            T011_COO = b.T011_COO,
                            T011_ID = b.T011_ID,
                            T011_DataHoraMovimento = b.T011_DataHoraMovimento,
                            T011_FormaDePagto = b.T011_FormaDePagto,
                            T011_GNF = b.T011_GNF,
                            T011_Historico = b.T011_Historico,
                            T011_IsEstornado = b.T011_IsEstornado,
                            T011_Percentual = b.T011_Percentual,
                            T011_Valor = b.T011_Valor,
                            Códigos_de_Vendas =
                    (b.Códigos_de_Vendas == null)
                           ? null
                           : new
                               {
                                   Código = b.Códigos_de_Vendas.Código,
                                   Caixa = b.Códigos_de_Vendas.Caixa,
                                   Data_Abertura = b.Códigos_de_Vendas.Data_Abertura,
                                   Data_Fechamento = b.Códigos_de_Vendas.Data_Fechamento,
                                   IDECF = b.Códigos_de_Vendas.IDECF,
                                   C013_ID = b.Códigos_de_Vendas.C013_ID
                               },
                        }).ToList();
            foreach (var Item in rows)
            {
                // Every ID is followed by the delimiter, so the text ends with one; IDs 7 and 9
                // give 7, delimiter, 9, delimiter.
                ids.AppendFormat("{0}{1}", Item.Synch_ID, Base.ConstDelSynch); 
            }
            // With no pending rows, id becomes an empty string and an empty list is returned.
            id = ids.ToString();
            return rows.ToList();
        }


    }
}
