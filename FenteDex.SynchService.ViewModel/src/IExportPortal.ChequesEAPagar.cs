/*
 * Collects up to TakeMax cheque movements or payable accounts that are not yet stamped as
 * synchronised and whose movement date is on or after DateInitial, and turns them into anonymous
 * records that share one shape. Each method also returns, through the ref id, every selected key
 * followed by Base.ConstDelSynch. Both pick the highest keys first and then reorder ascending; for
 * example, keys 3, 5 and 9 with TakeMax 2 give the rows 5 and 9, and id becomes 5, delimiter, 9,
 * delimiter.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FenteDex.SynchService.ModelPortal;

#endregion

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// Cheque rows use document type 6 and source 3, take ClientID from CPF_CGC, and count as
        /// paid out when a clearing date exists.
        /// </summary>
        private IList<object> Cheques(DBModel model, ref string id, DateTime DateInitial)
        {
            var stringID = new StringBuilder();
            var itens = (from s in model.Movimentações_em_Cheques.Where(d => d.Data_Movimento >= DateInitial && d.SynchPS_Stamp == null).OrderByDescending(a => a.Código).Take(TakeMax)
                         select new
                         {
                             // Data_Movimento.Value cannot be null here, because the date filter
                             // drops rows with no movement date. Value is rounded to three
                             // decimals.
                             IDPK = s.Código,
                             ID = s.Synch_ID,
                             CompanyID = Cnpj,
                             ClientID = s.CPF_CGC,
                             DocumentTypeID = 6,
                             SourceDocumentID = 3,
                             MaturityDate = s.Data_Vencimento,
                             DatePayment = s.Data_Compensado,
                             DateMovement = s.Data_Movimento.Value,
                             CodeBank = s.Banco,
                             BannerCard = string.Empty,
                             IsPaidOut = s.Data_Compensado == default(DateTime?) ? "0" : "1",
                             Value = Math.Round((double)s.Valor, 3)
                         }).OrderBy(o => o.IDPK);
            foreach (var t in itens)
            {
                // A delimiter follows every key, including the last.
                stringID.AppendFormat("{0}{1}", t.IDPK, Base.ConstDelSynch);
            }
            id = stringID.ToString();
            return itens.ToList<object>();
        }

        /// <summary>
        /// Payable rows use source 2 and count as paid out when a payment date exists. A document
        /// type of exactly "DUPLICATA" maps to 9, and any other type maps to 10.
        /// </summary>
        private IList<object> APagar(DBModel model, ref string id, DateTime DateInitial)
        {
            var stringID = new StringBuilder();
            var itens = (from s in model.Contas_a_Pagar.Where(d => d.Data_Movimento >= DateInitial && d.SynchPS_Stamp == null).OrderByDescending(a => a.Código).Take(TakeMax)
                         select new
                         {
                             IDPK = s.Código,
                             ID = s.Synch_ID,
                             CompanyID = Cnpj,
                             ClientID = string.Empty,
                             DocumentTypeID = (s.Tipo_Documento == "DUPLICATA") ? 9 : 10,
                             SourceDocumentID = 2,
                             MaturityDate = s.Data_Vencimento,
                             DatePayment = s.Data_Pagamento,
                             DateMovement = s.Data_Movimento.Value,
                             CodeBank = string.Empty,
                             BannerCard = string.Empty,
                             IsPaidOut = s.Data_Pagamento == default(DateTime?) ? "0" : "1",
                             Value = Math.Round((double)s.Valor, 3)
                         }).OrderBy(o => o.IDPK);
            foreach (var t in itens)
            {
                stringID.AppendFormat("{0}{1}", t.IDPK, Base.ConstDelSynch);
            }
            id = stringID.ToString();
            return itens.ToList<object>();
        }
    }
}
