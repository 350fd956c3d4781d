/*
 * Pulls a batch of summary-map rows that have not yet been exported and copies their columns into
 * anonymous objects. It returns that list, and writes the sync IDs of those same rows into the ref
 * parameter as one delimited string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {

        /// <summary>
        /// The return type is the non-generic IList because the element type is anonymous. id is
        /// always overwritten, and becomes an empty string when no rows qualify.
        /// </summary>
        private IList MapaResumo(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
            // Only rows whose SynchExport_Stamp is null qualify, highest CodigoPK first. For
            // example, with TakeMax at 50 and 120 qualifying rows, the 50 highest keys form this
            // batch and the other 70 are left out.
            var pending = model.Mapa_Resumo.Where(a => a.SynchExport_Stamp == null ).OrderByDescending(a => a.CodigoPK).Take(TakeMax);
            // ToList runs the query once, so the returned list and the IDs joined below come from
            // exactly the same rows.
            var rows = pending
                .Select(

                    b => new
                    {
                        b.Synch_ID,
                        b.CodigoPK,
                        b.Código,
                        b.Código_ECF,
                        b.Contador_Reduções,
                        b.COO_Final,
                        b.COO_Inicial,
                        b.Data,
                        b.GT_Final,
                        b.GT_Inicial,
                        b.T01,
                        b.T02,
                        b.T03,
                        b.T04,
                        b.T05,
                        b.T06,
                        b.T07,
                        b.T08,
                        b.T09,
                        b.T10,
                        b.T11,
                        b.T12,
                        b.T13,
                        b.T14,
                        b.T15,
                        b.T16,
                        b.Valor_Acrescimos,
                        b.Valor_Acrescimos_IOF,
                        b.Valor_Cancelamentos,
                        b.Valor_Contábil,
                        b.Valor_Departamento_Terceiros,
                        b.Valor_Descontos,
                        b.Valor_Isenção,
                        b.Valor_Ñ_Incidência,
                        b.Valor_Substituição,
                        b.Contador_Reinício_Operação,
                        b.Valor_Departamento_Combustíveis,
                        b.Valor_Departamento_Lubrificantes,
                        b.Valor_Departamento_Serviços,
                        b.DataEmissao,
                        b.HoraEmissao,
                        b.Valor_Servico_Substituicao,
                        b.Valor_Servico_Isencao,
                        b.Valor_Servico_NaoIncidencia,
                        b.Valor_Servico_Descontos,
                        b.Valor_Servico_Acrescimos,
                        b.Valor_Servico_Cancelamentos,
                        b.Valor_OPNF

                    }).ToList();

            foreach (var s in rows)
            {
                // Every ID gets the delimiter after it, including the last one, so IDs 7 and 9
                // give 7, delimiter, 9, delimiter.
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();

            return rows;
        }
    }
}
