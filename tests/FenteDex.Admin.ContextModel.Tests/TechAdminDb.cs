using System;
using System.Data.Entity.Infrastructure;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Tests
{
    /// <summary>
    /// The back-office database (DBModel_TechAdmin) on the stand-in SQL Server. The context sets no
    /// initializer (the schema is kept outside the code), so the fixture creates it from the model.
    /// </summary>
    public class TechAdminDb : IDisposable
    {
        public SqlServerStub Server { get; } = new SqlServerStub();

        public TechAdminDb()
        {
            Server.PointConnectionString("DBModel_TechAdmin");
            using (var db = new DBModel_TechAdmin())
                ((IObjectContextAdapter)db).ObjectContext.CreateDatabase();
        }

        public void Dispose() => Server.Dispose();
    }
}
