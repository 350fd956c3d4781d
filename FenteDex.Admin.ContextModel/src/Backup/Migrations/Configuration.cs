/*
 * Sets up Entity Framework migrations for the DBModel_Backup context, applying schema changes
 * automatically and then seeding initial data.
 */
namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<DBModel_Backup>
    {
        public Configuration()
        {
            this.AutomaticMigrationsEnabled = true;
        }

        /// <summary>
        /// Entity Framework calls Seed after each migration to the latest version, running these
        /// three inserts in the order shown.
        /// </summary>
        protected override void Seed(DBModel_Backup context)
        {
            InitialData.InsertU002Data(context);
            InitialData.InsertU001Data(context);
            InitialData.InsertS004Data(context);
        }
    }
}
