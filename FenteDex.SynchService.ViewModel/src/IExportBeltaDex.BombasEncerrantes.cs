/*
 * Collects pump records not yet marked as exported and projects them into anonymous row objects
 * for export. It also returns, through a ref parameter, a delimited list of their codes so the
 * same batch can be identified later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;
using System.Windows.Forms;


namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        private IList BombasEncerrantes(DBModel model,ref string id)
        {
            var ids = new StringBuilder();
            // Only rows with a null export stamp are taken, highest codes first, capped at
            // TakeMax; ToList runs the query once so the loop and the return share one snapshot.
            var rows =
                 (from b in model.Bombas.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.Código).Take(TakeMax)
                  select new
                  {
                      b.Código,
                      b.Tanque,
                      b.Última_Abertura,
                      b.Última_Aferição,
                      b.Último_Fechamento,
                      b.Valor,
                      b.Tanque_LMC,
                      b.Código_Automação,
                      b.Aferição,
                      b.Último_Encerrante,
                      b.Status,
                      b.Grupo_Ticket_Card_Smart,
                      b.BicoFisico,
                      b.Desativado,
                      b.IsAbastecendo,
                      b.IsBombaMecanica,
                      b.IsBloqueado,
                      b.IDBomba,
                      b.Fabricante,
                      b.Modelo,
                      b.TipoDeMedicao,
                      b.Serie,
                      b.IsControlaEncerrante,
                      b.ID,
                      b.IsBloquearAutomacao
                  }
                ).ToList();
            foreach (var b in rows)
            {
                // Every code, including the last, is followed by the delimiter, so codes 7 and 5
                // give 7, delimiter, 5, delimiter.
                ids.AppendFormat("{0}{1}", b.Código, Base.ConstDelSynch);
            }
            id = ids.ToString();

                // With no matching rows, both the list and id are empty.
                return rows.ToList() ;
        }
    }
}
