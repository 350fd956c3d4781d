/*
 * Builds the Portal batch of sale items. Unsent sales are joined to their product so that the
 * product's Synch_ID is sent instead of the local key, and the rows and the key string come back
 * in the same ascending Código order.
 */
namespace FenteDex.SynchService.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using FenteDex.SynchService.ModelPortal;

    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// Sale items dated on or after DateInitial with no SynchPS_Stamp, newest first, at most
        /// TakeMax, in the shape of the supplies (Automacao) sent to api/Transaction/ItemSale; id
        /// gets their Código keys, each followed by Base.ConstDelSynch.
        /// </summary>
        private IList<dynamic> Vendas(DBModel model, ref string id, DateTime DateInitial)
        {
            var sb = new StringBuilder();

            // The join is inner, so a sale whose IDProduto has no product row is skipped. Sorting
            // newest first before Take keeps the latest TakeMax rows. A missing time becomes 0
            // hours, 0 minutes and 0 seconds, and null amounts become 0 before being rounded to
            // three decimals.
            var vendas = model.Movimentações_em_Vendas.Where(v => v.Data_Movimento >= DateInitial && v.SynchPS_Stamp == null)
                .Join(model.Produtos, v => v.IDProduto, p => p.Código, (v, p) => new { V = v, IDGuidProduto = p.Synch_ID })
                .OrderByDescending(a => a.V.Código).Take(TakeMax).Select(s => new
                {
                    IDPK = s.V.Código,
                    ID = s.V.Synch_ID,
                    CompanyID = Cnpj,
                    ProductID = s.IDGuidProduto,
                    SaleDate = s.V.Data_Movimento.Value,
                    SaleTimeHour = s.V.Hora_Movimento.HasValue ? s.V.Hora_Movimento.Value.Hour : 0,
                    SaleTimeMinute = s.V.Hora_Movimento.HasValue ? s.V.Hora_Movimento.Value.Minute : 0,
                    SaleTimeSecond = s.V.Hora_Movimento.HasValue ? s.V.Hora_Movimento.Value.Second : 0,
                    Quantity = Math.Round(s.V.Qtde ?? 0, 3),
                    SaleValue = Math.Round(s.V.Valor_Venda ?? 0, 3),
                    CostValue = Math.Round(s.V.Valor_Custo ?? 0, 3),
                    DiscountValue = Math.Round(s.V.Valor_Desconto ?? 0, 3),
                    IsCanceled = s.V.IsEstornado
                }).ToList();

            // Both the key string and the returned list are re-sorted ascending so that they
            // match: for example, rows fetched as IDPK 9, 8, 7 come out as 7, 8, 9 in each.
            foreach (var row in vendas.OrderBy(a => a.IDPK))
                sb.AppendFormat("{0}{1}", row.IDPK, Base.ConstDelSynch);

            id = sb.ToString();

            return vendas.OrderBy(a => a.IDPK).ToList<dynamic>();
        }
    }
}
