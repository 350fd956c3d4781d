/*
 * Entity Framework migration that adds two nullable non-Unicode string columns to
 * dbo.C001_Clientes, one of up to 200 characters and one of up to 2, and removes them in Down.
 */
using System;
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20171113R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C001_Clientes", "C001_Cidade", c => c.String(maxLength: 200, unicode: false));
            AddColumn("dbo.C001_Clientes", "C001_UF", c => c.String(maxLength: 2, unicode: false));
        }

        public override void Down()
        {
            // Down drops the columns in the reverse of the order that Up added them.
            DropColumn("dbo.C001_Clientes", "C001_UF");
            DropColumn("dbo.C001_Clientes", "C001_Cidade");
        }
    }
}
