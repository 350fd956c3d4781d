/*
 * Entity Framework context over the database named by the BeltaDex connection string, exposing the
 * Empresa table.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Configuration;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace FenteDex.BackupManager.View
{
    public class Model : DbContext
    {
        /// <summary>
        /// Throws NullReferenceException when the configuration has no BeltaDex connection string.
        /// </summary>
        public Model()
            : base(ConfigurationManager.ConnectionStrings["BeltaDex"].ConnectionString)
        {
            // Passing null turns off database initialization, so EF never creates or checks the
            // schema and works against existing tables.
            Database.SetInitializer<Model>(null);
        }

        public virtual DbSet<Empresa> Empresa { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Keeps table names equal to entity names, so Empresa maps to table Empresa rather
            // than Empresas.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
