/*
 * Reads the synchronized-movement rows from model, newest first, and returns them along with a
 * delimited string of their ids passed back through id.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {

        private IList RemocaoDeRegistros(FenteDex.SynchService.ModelPdv.DBModel model, ref string id)
        {
            var stringBuilder = new StringBuilder();
            // Ordering by S023_Id descending gives the id string and the returned list the same
            // order, largest id first.
            var list = model.S023_Movimentacao_Sincronizada.OrderByDescending(a => a.S023_Id).Select(b =>
                new
                {
                    b.S023_Data,
                    b.S023_Registro,
                    b.S023_ColumnPk,
                    b.S023_ValuePk,
                    b.S023_Id,
                }
            ).ToList();

            foreach (var item in list)
            {
                // A delimiter follows every id, trailing one included, so ids 7 and 5 give 7,
                // delimiter, 5, delimiter; an empty table leaves id empty.
                stringBuilder.AppendFormat("{0}{1}", item.S023_Id, Base.ConstDelSynch);
            }

            id = stringBuilder.ToString();

            return list.ToList();
        }
    }
}
