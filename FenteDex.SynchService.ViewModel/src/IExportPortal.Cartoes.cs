/*
 * Selects credit-card movements dated on or after DateInitial that have no sync stamp, joins each
 * to its card, and shapes them into export records; the ids of the returned rows are also written
 * into the ref id string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPortal;
using static FenteDex.SynchService.ViewModel.Base;
using FenteDex.SynchService;
using System.Data;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;

namespace FenteDex.SynchService.ViewModel
{
	public partial class IExportPortal : IExport
	{
		#region [Cartoes]
		private IList<object> Cartoes(DBModel model, ref string id, DateTime DateInitial)
		{
			StringBuilder builder = new StringBuilder();
			// Only the TakeMax rows with the highest Código are kept, so older unstamped movements
			// stay for a later call.
			var query = (from M in model.Movimentações_em_Cartões_de_Crédito
						 where M.Data_Movimento >= DateInitial && M.SynchPS_Stamp == null
						 join C in model.Cartões_de_Crédito on M.Cartão equals C.Código
						 select new { M, C.Rede, C.Descrição }).OrderByDescending(a => a.M.Código).Take(TakeMax);
			var result = query.Select(o => new
			{
				IDPK = o.M.Código,
				ID = o.M.Synch_ID,
				CompanyID = this.Cnpj,
				ClientID = string.Empty,
				DocumentTypeID = 7,
				SourceDocumentID = 4,
				MaturityDate = o.M.Data_Vencimento,
				DatePayment = o.M.Data_Compensado,
				DateMovement = o.M.Data_Movimento.Value,
				CodeBank = string.Empty,
				BannerCard = (String.IsNullOrEmpty(o.Rede) ? o.Descrição : o.Rede),
				IsPaidOut = (o.M.Data_Compensado.Value == default(DateTime?)) ? "0" : "1",
				Value = Math.Round((double)o.M.Valor, 3)
			}).OrderBy(o => o.IDPK);
			foreach (var x in result)
			{
				builder.AppendFormat("{0}{1}", x.IDPK, Base.ConstDelSynch);
			}

			// Each id is followed by the delimiter, so ids 5 and 9 give "5", delimiter, "9",
			// delimiter, with a trailing delimiter.
			id = builder.ToString();

			return result.ToList<object>();
		}
		#endregion
	}
}
