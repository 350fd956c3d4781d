/*
 * Reads automation sale movements from the portal model that are dated on or after a start date
 * and have no SynchPS_Stamp. It adds the Synch_ID of each movement's tank and fuel product and
 * returns up to TakeMax of them as dynamic rows. Through the ref id, the caller also receives the
 * same rows' Código keys, each followed by Base.ConstDelSynch, in the same ascending order as the
 * returned list.
 */
using System;
using GalaSoft.MvvmLight.Threading;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Data.SqlClient;
using System.Data.Entity;
using Newtonsoft.Json;
using System.Text;
using System.Linq.Expressions;
using FenteDex.Framework.Infra;
using FenteDex.SynchService.ModelPdv;
using FenteDex.SynchService.ModelPortal;

namespace FenteDex.SynchService.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;
    using FenteDex.Framework.ServicesInfo;

    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// The id value is overwritten, not appended to. A movement whose tank or fuel product has
        /// no match is dropped by the inner joins.
        /// </summary>
        private IList<dynamic> Automacao(FenteDex.SynchService.ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var sb = new StringBuilder();

            // Ordering by Código descending before Take keeps the TakeMax highest keys; with
            // TakeMax 100 and 250 pending rows, the top 100 keys are used and the rest are left
            // for a later call. TipoDeUso "A" maps to 1, "V" to 4, "E" to 3 and any other value to
            // 2. A missing Hora_Movimento yields 0:0:0, and a null Qtde makes CostValue 0.
            var AutomacaoTable = model.Movimentações_em_Vendas___Automação.Where(d => d.Data_Movimento >= DateInitial && d.SynchPS_Stamp == null)
                .Join
                (
                    model.Tanques,
                     ma => ma.IDTanque,
                     T => T.Código,
                     (ma, T) => new
                     {
                         Ma = ma,
                         IDCombustivel = T.IDCombustivel,
                         IDGuidTanque = T.Synch_ID
                     }).Join
                     (
                        model.Produtos,
                        T => T.IDCombustivel,
                        p => p.Código,
                        (s, p) => new
                        {
                            Ma = s.Ma,
                            Valor_Custo = p.Valor_Custo,
                            IDProduto = p.Código,
                            IDGuidProduto = p.Synch_ID,
                            IDGuidTanque = s.IDGuidTanque,
                            IDANP = p.IDANP
                        }
                     ).OrderByDescending(a => a.Ma.Código).Take(TakeMax).Select(s => new
            {
                IDPK = s.Ma.Código,
                ID = s.Ma.Synch_ID,
                CompanyID = Cnpj,
                ProductID = s.IDGuidProduto,
                FuelTankID = s.IDGuidTanque,
                SupplySituationID = (s.Ma.TipoDeUso == "A"
                                            ? 1
                                            : (s.Ma.TipoDeUso == "V"
                                                 ? 4
                                                 : (s.Ma.TipoDeUso == "E"
                                                     ? 3
                                                     : 2))),
                SupplyDate = s.Ma.Data_Movimento.Value,
                SupplyTimeHour = s.Ma.Hora_Movimento.HasValue ? s.Ma.Hora_Movimento.Value.Hour : 0,
                SupplyTimeMinute = s.Ma.Hora_Movimento.HasValue ? s.Ma.Hora_Movimento.Value.Minute : 0,
                SupplyTimeSecond = s.Ma.Hora_Movimento.HasValue ? s.Ma.Hora_Movimento.Value.Second : 0,
                FuelNozzle = s.Ma.Bomba,
                Quantity = Math.Round(((double)(s.Ma.Qtde)), 3),
                SaleValue = Math.Round((double)(s.Ma.ValorTotalDaVenda), 3),
                CostValue = Math.Round((double)(s.Ma.ValorCusto) * (s.Ma.Qtde ?? 0), 3),
                ProfitValue = Math.Round(s.Ma.ValorTotalDaVenda - s.Ma.ValorCusto, 3)
            });

            // The query above is only composed; this ToList runs it. Each key gets a trailing
            // delimiter, so keys 7 and 9 give 7, delimiter, 9, delimiter.
            AutomacaoTable.OrderBy(a => a.IDPK).ToList().ForEach(r => sb.AppendFormat("{0}{1}", r.IDPK, Base.ConstDelSynch));

            id = sb.ToString();

            // This ToList runs the query again and returns rows in the same ascending key order
            // used for id.
            return AutomacaoTable.OrderBy(a => a.IDPK).ToList<dynamic>();
        }
    }
}
