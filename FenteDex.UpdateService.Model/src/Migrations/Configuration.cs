/*
 * Configures Entity Framework migrations for ModelDb so that schema changes apply only through
 * explicit migration classes, never automatically.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<FenteDex.UpdateService.Model.ModelDb>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // Left off, a model change that would drop data can't be applied silently.
            AutomaticMigrationDataLossAllowed = false;
        }

        protected override void Seed(FenteDex.UpdateService.Model.ModelDb context)
        {
        }
    }
}
