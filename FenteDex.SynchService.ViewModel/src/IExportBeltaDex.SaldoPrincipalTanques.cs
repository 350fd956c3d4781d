/*
 * Gathers up to TakeMax tank records that have no export stamp yet, highest Código first, and
 * copies their fields into anonymous rows. It returns those rows and also writes each row's
 * Código, followed by Base.ConstDelSynch, into the ref id string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using FenteDex.SynchService.ModelPdv;
using System.Linq;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex: IExport
    {
       /// <summary>
       /// id is overwritten, not appended to. With no pending tanks it becomes empty and an empty
       /// list comes back.
       /// </summary>
       private IList SaldoPrincipalTanques(DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // A null SynchExport_Stamp marks a tank not yet exported. Once more than TakeMax are
            // pending, the lower codes wait for a later call.
            var pending = (from a in model.Tanques
                      where a.SynchExport_Stamp == null
                      orderby a.Código descending
                      select a).Take(TakeMax);
            // ToList runs the query once, so id and the returned rows cover the same records.
            var rows = pending.Select(b => new
            {
                b.Código,
                b.Alíquota,
                b.Data_Última_Entrada,
                b.Descrição,
                b.Qtde_Atual,
                b.Qtde_Máxima,
                b.Qtde_Vendida,
                b.Plano_Conta_Custo,
                b.Plano_Conta_Estoque,
                b.Plano_Conta_Venda,
                b.Situação_Tributária,
                b.Valor,
                b.Valor_Médio,
                b.QtdeMaximaPorItemECF,
                b.Desativado,
                b.GTIN,
                b.IAT,
                b.IPPT,
                b.Unidade,
                b.CST_Entrada,
                b.CST_Saida,
                b.TipoTributacao_PISCOFINS,
                b.OrigemDaCompra,
                b.MargemDeLucro,
                b.IDCombustivel,
                b.PISCOFINS_CST_Entrada,
                b.PISCOFINS_CST_Saida,
                b.TipoDeItemParaSPEDFISCAL,
                b.COFINS_CST_Entrada,
                b.COFINS_CST_Saida,
                b.IDReguaDeMedicao,
                b.ID,
                b.Codigo_Medidor,
                b.Qtde_Monitorador
            }).ToList();
         
            foreach (var a in rows)
            {
                // Each code gets its own trailing delimiter. Codes 7 and 5 give "7", the
                // delimiter, "5", the delimiter.
                ids.AppendFormat("{0}{1}", a.Código, Base.ConstDelSynch);
            }
            id = ids.ToString();
            return rows.ToList();
        }
    }
}
