namespace FenteDex.SynchService.ModelPortal
{
    /// <summary>
    /// The same station database as ModelPdv.DBModel, as the Portal (DashBoard) export reads it:
    /// its stamp column is SynchPS_Stamp instead of SynchExport_Stamp.
    /// </summary>
    public class DBModel : ModelPdv.DBModel
    {
        static DBModel()
        {
            System.Data.Entity.Database.SetInitializer<DBModel>(null);
        }

        protected override string OtherStampColumn => "SynchExport_Stamp";
    }
}
