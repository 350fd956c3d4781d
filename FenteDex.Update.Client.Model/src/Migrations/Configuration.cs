/*
 * Configures Entity Framework migrations for DbModel so schema changes come only from explicit
 * migrations, with no seed data.
 */
namespace FenteDex.Update.Client.Model.Migrations {
	using System.Data.Entity;
	using System.Data.Entity.Migrations;

	public sealed class Configuration : DbMigrationsConfiguration<DbModel> {
		public Configuration() {
			this.AutomaticMigrationsEnabled = false;
			this.AutomaticMigrationDataLossAllowed = true;
			// Tags this context's rows in the migrations history table.
			ContextKey = "FenteDex.Update.Client.Model.DbModel";
		}

		protected override void Seed(DbModel context) {
		}
	}
}
