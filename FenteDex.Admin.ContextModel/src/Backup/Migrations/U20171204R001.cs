/*
 * Entity Framework migration that adds a non-nullable boolean column to dbo.C001_Clientes in Up,
 * and Down drops that column again.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20171204R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C001_Clientes", "C001_Autorizado", c => c.Boolean(nullable: false));
        }

        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_Autorizado");
        }
    }
}
