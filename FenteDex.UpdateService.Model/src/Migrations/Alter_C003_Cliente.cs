/*
 * Entity Framework migration that adds integer column C003_CRT to table
 * C003_EntidadesDeRelacionamentos and drops it again on rollback.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Alter_C003_Cliente : DbMigration
    {
        public override void Up()
        {
            // No nullability is given, so the column is nullable and existing rows get null.
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_CRT", c => c.Int());
        }
        
        public override void Down()
        {
            // Dropping the column discards any values stored in it.
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_CRT");
        }
    }
}
