/*
 * Exports tank discharge records that have no sync stamp as anonymous row objects, and returns
 * their primary keys through the ref parameter.
 */
namespace FenteDex.SynchService.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using ModelPdv;

    public partial class IExportPortal : IExport
    {
        private IList<object> Descargas(ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var list = new StringBuilder();
            // Only rows dated on or after DateInitial with a null stamp qualify; sorting by
            // descending ID before Take keeps the TakeMax highest IDs, e.g. 100 of 250 pending
            // rows.
            var descargas = (from d in model.L023_Descarga_MedidorTanque
                             where d.L023_Data >= DateInitial && d.SynchPS_Stamp == null
                             orderby d.L023_ID descending
                             select d).Take(TakeMax);
            // The selected batch is re-sorted ascending by IDPK, so both the rows and id list keys
            // from lowest to highest.
            var rows = from s in descargas
                    select new
                    {
                        IDPK = s.L023_ID,
                        ID = s.Synch_ID,
                        FuelTankID = s.Tanques.Synch_ID,
                        CompanyID = this.Cnpj,
                        StartDate = s.L023_Data_Inicial,
                        EndDate = s.L023_Data_Final,
                        StartTimeHour = s.L023_Data_Inicial.Hour,
                        StartTimeMinute = s.L023_Data_Inicial.Minute,
                        StartTimeSecond = s.L023_Data_Inicial.Second,
                        EndTimeHour = s.L023_Data_Final.Hour,
                        EndTimeMinute = s.L023_Data_Final.Minute,
                        EndTimeSecond = s.L023_Data_Final.Second,
                        InitialVolume = s.L023_Volume_Inicial,
                        FinalVolume = s.L023_Volume_Final,
                        VolumeDischarged = s.L023_Volume_Final - s.L023_Volume_Inicial
                    } into q
                    orderby q.IDPK
                    select q;
            // Enumerating rows runs the query; ToList below runs it again, so rows added between the
            // two may differ from id.
            foreach (var qObject in rows)
            {
                // Every key, including the last, is followed by the delimiter; with no rows, id
                // ends up empty.
                list.AppendFormat("{0}{1}", qObject.IDPK, Base.ConstDelSynch);
            }

            id = list.ToString();
            return rows.ToList<object>();
        }
    }
}
