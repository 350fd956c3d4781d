/*
 * Reads up to TakeMax records from T012_ImagemDosMeiosDeTrocoUtilizados whose SynchExport_Stamp is
 * null, newest T012_ID first. It projects each record, with its optional linked Códigos_de_Vendas,
 * into a flat shape. It returns that list and hands the records' Synch_IDs back through id as one
 * delimited string.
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
        private IList ImagemMeiosTrocos(DBModel model, ref string id)
        {
            var ids = new StringBuilder();

            // The filter runs before the ordering and Take, so the cap counts only unstamped rows:
            // with TakeMax 50 and 80 pending, the 50 highest IDs come back.
            var query = model.T012_ImagemDosMeiosDeTrocoUtilizados
                .Where(imagem => imagem.SynchExport_Stamp == null)
                .OrderByDescending(imagem => imagem.T012_ID)
                .Take(TakeMax);

            // ToList runs the query once, so the id string and the returned list describe the same
            // rows.
            var registros = query.Select(imagem => new
                {
                    imagem.Synch_ID,
                    imagem.IDCaixa,
                    imagem.IDECF,
                    imagem.IDVenda,
                    imagem.T012_CCF,
                    imagem.T012_COO,
                    imagem.T012_ID,
                    imagem.T012_DataHoraMovimento,
                    imagem.T012_FormaDePagto,
                    imagem.T012_GNF,
                    imagem.T012_Historico,
                    imagem.T012_IsEstornado,
                    imagem.T012_Percentual,
                    imagem.T012_Valor,
                    Códigos_de_Vendas = imagem.Códigos_de_Vendas == null
                        ? null
                        : new
                        {
                            imagem.Códigos_de_Vendas.Código,
                            imagem.Códigos_de_Vendas.Caixa,
                            imagem.Códigos_de_Vendas.Data_Abertura,
                            imagem.Códigos_de_Vendas.Data_Fechamento,
                            imagem.Códigos_de_Vendas.IDECF,
                            imagem.Códigos_de_Vendas.C013_ID,
                        }
                }).ToList();

            foreach (var item in registros)
            {
                // Each id is followed by the delimiter, so the string ends with one; when no rows
                // match, id is empty.
                ids.AppendFormat("{0}{1}", item.Synch_ID, Base.ConstDelSynch);
            }

            id = ids.ToString();

            return registros.ToList();
        }
    }
}
