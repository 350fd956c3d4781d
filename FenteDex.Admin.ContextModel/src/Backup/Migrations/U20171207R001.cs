/*
 * Entity Framework migration that adds a nullable non-Unicode string column of at most 20
 * characters to dbo.C001_Clientes, and Down drops it again.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20171207R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C001_Clientes", "C001_Versao", c => c.String(maxLength: 20, unicode: false));
        }

        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_Versao");
        }
    }
}
