/*
 * Builds the product and tank records sent to the portal as lists of anonymous objects, each
 * tagged with this instance's Cnpj as CompanyID and ordered by local primary key. Produtos also
 * returns, through its ref id argument, a delimited list of the exported product codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPortal;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// Selects only products whose SynchPS_Stamp is null and writes their Código values, each
        /// followed by Base.ConstDelSynch, into id.
        /// </summary>
        private IList<object> Produtos(DBModel model, ref string id, DateTime DateInitial)
        {
            StringBuilder stbProficient_ids = new StringBuilder();

            // AnpID becomes an empty string when IDANP is null, empty or "0"; any other value is
            // passed through unchanged.
            var produtos = model.Produtos
                .Where(e => e.SynchPS_Stamp == null)//nunca exportado
                .Select(s => new
                {
                    IDPK = s.ID,
                    ID = s.Synch_ID,
                    ProductTpID = s.Código,
                    CompanyID = this.Cnpj,
                    AnpID = string.IsNullOrEmpty(s.IDANP) ? "" : ((s.IDANP == "0") ? "" : s.IDANP),
                    ProductGroupID = s.Grupo.Value,
                    Description = s.Descrição,
                    IsFuel = s.IsCombustivel,
                }).OrderBy(a=>a.IDPK);

            foreach (var item in produtos)
            {
                stbProficient_ids.AppendFormat("{0}{1}", item.ProductTpID, Base.ConstDelSynch);//CÓDIGO MATRIZ
            }

            // A trailing delimiter remains after the last code, and id is empty when no product
            // qualifies.
            id = stbProficient_ids.ToString();
            return produtos.ToList<object>();
        }

        private IList<object> Tanques(DBModel model, ref string id)
        {
            // Only active tanks whose IDCombustivel matches a product Código are included, and
            // ProductID carries that product's Synch_ID. Null quantities count as 0, so
            // StockCarrying with Qtde_Atual 5000 and Qtde_Vendida 1200 is 3800. Without a monitor
            // sync date, RecordDate is the current time and the hour, minute and second fields are
            // 0.
            var tanques = model.Tanques.Where(e => e.Desativado == false)
                .Join(model.Produtos,
                m => m.IDCombustivel,
                p => p.Código,
                (m, p) => new
                {
                    m,
                    AnpID = p.IDANP,
                    ProductTpID = p.Synch_ID,
                })
                .Select(s => new
                {
                    IDPK = s.m.ID,
                    ID = s.m.Synch_ID,
                    FuelTankTpID = s.m.Código,
                    CompanyID = this.Cnpj,
                    ProductID = s.ProductTpID,
                    Capacity = s.m.Qtde_Máxima ?? 0,
                    PhysicalStock = s.m.Qtde_Monitorador ?? 0,
                    StockCarrying = (s.m.Qtde_Atual ?? 0) - (s.m.Qtde_Vendida ?? 0),
                    Desativado = s.m.Desativado,
                    RecordDate = s.m.Data_Ult_Synch_Monit == null ? DateTime.Now : s.m.Data_Ult_Synch_Monit.Value,
                    RecordTimeHour = s.m.Data_Ult_Synch_Monit.HasValue ? s.m.Data_Ult_Synch_Monit.Value.Hour : 0,
                    RecordTimeMinute = s.m.Data_Ult_Synch_Monit.HasValue ? s.m.Data_Ult_Synch_Monit.Value.Minute : 0,
                    RecordTimeSecond = s.m.Data_Ult_Synch_Monit.HasValue ? s.m.Data_Ult_Synch_Monit.Value.Second : 0
                }).OrderBy(a=>a.IDPK);

            return tanques.ToList<object>();
        }
    }
}
