using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FenteDex.Tests
{
    /// <summary>
    /// The back-office database (DBModel_TechAdmin) on the stand-in SQL Server. The context sets no
    /// initializer (the schema is kept outside the code), so the fixture creates it from the schema
    /// script FenteDex.Admin.ContextModel/Schema/TechAdmin.sql, batch by batch.
    /// </summary>
    public class TechAdminDb : IDisposable
    {
        public SqlServerStub Server { get; } = new SqlServerStub();

        public static string ScriptPath
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "FenteDex.Admin.ContextModel"))) dir = dir.Parent;
                return Path.Combine(dir.FullName, "FenteDex.Admin.ContextModel", "Schema", "TechAdmin.sql");
            }
        }

        public TechAdminDb()
        {
            Server.PointConnectionString("DBModel_TechAdmin");
            var script = File.ReadAllText(ScriptPath);
            var connectionString = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DBModel_TechAdmin"].ConnectionString) { InitialCatalog = "master" };
            using (var connection = new SqlConnection(connectionString.ConnectionString))
            {
                connection.Open();
                new SqlCommand("CREATE DATABASE [TechAdmin]", connection).ExecuteNonQuery();
                connection.ChangeDatabase("TechAdmin");
                foreach (var batch in Regex.Split(script, @"^GO\r?$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                    new SqlCommand(batch, connection).ExecuteNonQuery();
            }
        }

        public void Dispose() => Server.Dispose();
    }
}
