/*
 * Builds an export batch of fuel purchase entry lines that are not yet marked as synchronized and
 * whose entry moved on or after DateInitial. Lines are joined to their entries, capped at TakeMax,
 * then projected into anonymous records. The line codes of the same batch are also concatenated
 * into the id out-parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.SynchService.ViewModel
{
	public partial class IExportPortal : IExport
	{
		private System.Collections.Generic.IList<object> ComprasNf(ModelPortal.DBModel model, ref string id, DateTime DateInitial)
		{
			System.Text.StringBuilder idDelete = new System.Text.StringBuilder();
			var disCt = from l in model.Lista_Entradas_Combustíveis join e in model.Entradas_Combustíveis on l.Código_Entrada equals e.Código
					 where e.Data_Movimento >= DateInitial && l.SynchPS_Stamp == null
					 orderby l.Codigo descending
					 select new { L = l, e.Data_Movimento, e.DataEscrituracao, e.Hora, e.Número_Nota_Fiscal };
			// Take runs on the descending order, so the batch holds the TakeMax highest Codigo
			// values, which the next query re-sorts ascending.
			var discountList = disCt.Take(TakeMax);
			var compras =
				from s in discountList
				orderby s.L.Codigo
				select new
				{			
					IDPK = s.L.Codigo,
					ID = s.L.Synch_ID,
					CompanyID = this.Cnpj,
					FuelTankID = s.L.Tanques.Synch_ID,
					ProductID = s.L.Produtos.Synch_ID,
					DischargingDate = s.Data_Movimento.Value,
					DischargingTimeHour = s.Data_Movimento == null ? 0 : s.Data_Movimento.Value.Hour,
					DischargingTimeMinute = s.Data_Movimento == null ? 0 : s.Data_Movimento.Value.Minute,				
					DischargingTimeSecond = s.Data_Movimento == null ? 0 : s.Data_Movimento.Value.Second,
					BookKeepingDate = s.DataEscrituracao.Value,
					BookKeepingTimeHour = s.Hora == null ? 0 : s.Hora.Value.Hour,
					BookKeepingTimeMinute = s.Hora == null ? 0 : s.Hora.Value.Minute,
					BookKeepingTimeSecond = s.Hora == null ? 0 : s.Hora.Value.Second,
					NumberNF = s.Número_Nota_Fiscal,
					Quantity = Math.Round(s.L.Qtde.Value, 3),
					Value = Math.Round(s.L.Valor_Pago, 3),
					StartStock = Math.Round(s.L.Estoque_Inicial.Value, 3),
					FinalStock = Math.Round(s.L.Estoque_Final.Value, 3)
				};
			// compras is a deferred query, so this loop and the ToList below each enumerate it.
			foreach (var compra in compras)
			{
				// For codes 5 and 7 the result is 5, separator, 7, separator, with
				// Base.ConstDelSynch as the separator; it also follows the last code.
				idDelete.AppendFormat("{0}{1}", compra.IDPK, Base.ConstDelSynch);
			}
			id = idDelete.ToString();
			return compras.ToList<object>();
		}
	}
}
