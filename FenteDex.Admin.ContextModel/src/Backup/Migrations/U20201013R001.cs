/*
 * Adds an optional non-Unicode email column of up to 300 characters to the clients table, and Down
 * drops it.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20201013R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C001_Clientes", "C001_Email", c => c.String(maxLength: 300, unicode: false));
        }

        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_Email");
        }
    }
}
