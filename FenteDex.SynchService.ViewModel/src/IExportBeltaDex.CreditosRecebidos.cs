/*
 * Reads a batch of received-credit rows whose export stamp is still null and returns them as
 * anonymous objects with their linked management record. It also passes their Synch_ID values back
 * through the ref string. Nothing here sets the stamp, so the same rows come back on later calls
 * until other code marks them.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Dynamic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using FenteDex.Framework.UpdateService;
using AddGeneric = System.Func<FenteDex.SynchService.ModelPdv.DBModel, System.Collections.IList>;
using Newtonsoft.Json;
namespace FenteDex.SynchService.ViewModel {

    public partial class IExportBeltaDex : IExport {
        private IList CreditosRecebidos(ModelPdv.DBModel model, ref string id) {
            var ids = new StringBuilder();
            // TakeMax is applied after the descending sort, so when more rows are unstamped the
            // highest Código values are taken first.
            var query = model.Créditos_Recebidos.Where(a => a.SynchExport_Stamp == null)
                        .OrderByDescending(a => a.Código)
                        .Take(TakeMax);
            // Rows without a linked management record keep a null nested object.
            var ret = query.Select(b => new {
                b.Synch_ID,
                b.Código,
                b.Caixa,
                b.Código_Venda,
                b.CPF_CGC,
                b.Crédito,
                b.Data_Abertura,
                b.Data_Fechamento,
                b.Data_Movimento,
                b.Nome,
                b.Número_Cupom_Fiscal,
                b.Valor_Cheque,
                b.Valor_Dinheiro,
                b.Valor_Depósito,
                b.Valor_Prazo,
                b.Valor_Vista,
                Códigos_da_Gestão = (b.Códigos_da_Gestão == null ? null : new {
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
                })
            }).ToList();

            // Each ID is followed by the delimiter, including the last, so IDs 7 and 9 give 7,
            // delimiter, 9, delimiter. An empty batch leaves id empty.
            foreach (var jsonData in ret) {
                ids.AppendFormat("{0}{1}", jsonData.Synch_ID, Base.ConstDelSynch);
            }

            id = ids.ToString();
            // The list is returned as a non-generic IList.
            return ret.ToList();
        }
    }
}
