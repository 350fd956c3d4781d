/*
 * Gathers the sales-automation movement rows whose SynchExport_Stamp is still null, keeps at most
 * TakeMax of them with the highest Código first, and returns them along with their Synch_IDs
 * joined into one string through the ref parameter. The query is materialized once, so the id
 * string and the returned list hold the same rows in the same order.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : ViewModel.IExport
    {
        #region Movimento em Vendas Automação

        /// <summary>
        /// Whatever id held before the call is replaced, not appended to.
        /// </summary>
        private System.Collections.IList MovimentacaoEmVendasAutomacao(FenteDex.SynchService.ModelPdv.DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // Sorting before Take makes the cap keep the highest codes; with TakeMax 100 and 150
            // unstamped rows, the 50 lowest codes are left out of this batch.
            var rows = (from a in model.Movimentações_em_Vendas___Automação
                       where a.SynchExport_Stamp == null
                       orderby a.Código descending
                       select new
                           {
                               a.Synch_ID,
                               a.Código,
                               a.Qtde,
                               a.Data_Movimento,
                               a.Hora_Movimento,
                               a.Venda,
                               a.ECF,
                               a.Bomba,
                               a.IsBuffer,
                               a.Encerrante,
                               a.ValorPorLitro,
                               a.ValorTotalDaVenda,
                               a.IDIdentFID,
                               a.IsPrestadoConta,
                               a.IsUtilizado,
                               a.TipoDeUso,
                               a.IDVenda,
                               a.IDFuncionario,
                               a.IDBomba,
                               a.IDTanque,
                               a.EncerranteInicial,
                               a.IDECF,
                               a.COO,
                               a.StringAbastecimento,
                               a.ValorCusto
                           }).Take(TakeMax).ToList();
            foreach (var s in rows)
            {
                // Each id, the last included, is followed by the delimiter, so three rows give
                // id1, delimiter, id2, delimiter, id3, delimiter.
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            return rows.ToList();
        }
        #endregion
    }
}
