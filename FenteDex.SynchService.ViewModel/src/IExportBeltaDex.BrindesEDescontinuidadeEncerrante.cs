/*
 * Gathers export data for the exporter's gift-points, redemption and probe sections. The two gift
 * methods return null. The probe method reads pending pump technical-intervention rows, projects
 * them to anonymous records, and passes their Synch_IDs back through the ref id as one delimited
 * string.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using FenteDex.SynchService.ModelPdv;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        #region Pontuação
        /// <summary>
        /// Returns null without touching id, so id keeps whatever value the caller passed in.
        /// </summary>
        private IList BrindesPontuacao(DBModel model, ref string id)
        {
            return null;
        }
        #endregion

        #region Resgate
        private IList BrindesResgate(DBModel model, ref string id)
        {
            return null;
        }
        #endregion

        #region Sonda
        private IList DescontinuidadeEncerrante(DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // Rows with no SynchExport_Stamp count as pending. Sorting by L004_ID descending
            // before Take keeps the newest rows: with TakeMax 100 and 250 pending, only the 100
            // highest IDs are read.
            var dadosEnum = model.L004_IntervencoesTecnicasEmBombas.Where(b => b.SynchExport_Stamp == null).OrderByDescending(b => b.L004_ID).Take(TakeMax);
            // ToList runs the query once, so the id string and the returned list describe the same
            // rows.
            var dados = dadosEnum.Select(b => new
            {
                b.Synch_ID,
                b.IDBico,
                b.L004_CNPJEmpresa,
                b.L004_CPFTecnico,
                b.L004_Data,
                b.L004_EncerranteFinal,
                b.L004_EncerranteInicial,
                b.L004_ID,
                b.L004_Motivo,
                b.L004_NomeTecnico,
                b.L004_Numero,
                b.S001_ID,
                b.L004_VolumeAferido,
                b.L004_Hora,
                b.L004_JustificativaOcorrencia,
                b.L004_MedidasAdotadas
            }).ToList();
            foreach (var item in dados)
            {
                // Every ID is followed by the delimiter, so IDs 7 and 5 give "7", delimiter, "5",
                // delimiter. With no rows, id becomes an empty string.
                ids.AppendFormat("{0}{1}", item.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            return dados.ToList();
        } 
        #endregion
    }
}
