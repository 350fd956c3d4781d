/*
 * Two methods each take at most TakeMax rows of a seal table whose SynchExport_Stamp is null,
 * highest ID first. They return selected columns as anonymous objects and write the rows' Synch_ID
 * values, joined by Base.ConstDelSynch, into the ref string.
 */
namespace FenteDex.SynchService.ViewModel {
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections;
    using System.Text;
    using FenteDex.SynchService.ModelPdv;
    public partial class IExportBeltaDex : IExport {
        private IList LacresUtilizados(DBModel model, ref string id) {
            var ids = new StringBuilder();
            var result = model.L005_LacresUtilizadosEmBombas.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.L005_ID).Take(TakeMax);
            var lists = result.Select(b => new { b.Synch_ID, b.IDBomba, b.L005_Data, b.L005_ID, b.L005_Numero, b.S001_ID, b.L005_Hora, b.L004_ID, b.L005_DataTroca, b.L005_NumeroTroca }).ToList();

            foreach (var item in lists) {
                // The delimiter follows every ID, including the last, so two rows yield ID1,
                // delimiter, ID2, delimiter.
                ids.AppendFormat("{0}{1}", item.Synch_ID, Base.ConstDelSynch);
            }

            // This replaces the caller's id value rather than appending to it, and it becomes an
            // empty string when no rows match.
            id = ids.ToString();
            return lists.ToList();
        }

        private IList LacresRemovidos(DBModel model, ref string id) {
            var ids = new StringBuilder();
            // This follows the same filter, order and limit as LacresUtilizados, but reads the
            // L014 table.
            var result = model.L014_LacresRemovidosEmBombas.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.L014_ID).Take(TakeMax);
            var lists = result.Select(b => new { b.Synch_ID, b.IDBomba, b.L004_ID, b.L014_Data, b.L014_ID, b.L014_Numero, b.S001_ID, b.L014_Hora }).ToList();

            foreach (var item in lists) {
                ids.AppendFormat("{0}{1}", item.Synch_ID, Base.ConstDelSynch);
            }

            id = ids.ToString();
            return lists.ToList();
        }
    }
}
