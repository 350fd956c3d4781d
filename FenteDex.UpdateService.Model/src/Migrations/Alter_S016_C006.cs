/*
 * Up adds a build column to C006 and widens the version and build string columns of S016 and C006
 * from 10 to 20 characters; Down restores the 10-character limits and drops the new column.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Alter_S016_C006 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C006_SoftwaresComercializados", "C006_Build", c => c.String(maxLength: 20));
            AlterColumn("dbo.S016_Sistema_Status", "S016_Versao", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("dbo.S016_Sistema_Status", "S016_Build", c => c.String(maxLength: 20));
            AlterColumn("dbo.C006_SoftwaresComercializados", "C006_Versao", c => c.String(nullable: false, maxLength: 20));
        }
        
        public override void Down()
        {
            // Narrowing back to 10 only works if no stored value is longer, such as a 15-character
            // version saved after Up.
            AlterColumn("dbo.C006_SoftwaresComercializados", "C006_Versao", c => c.String(nullable: false, maxLength: 10));
            AlterColumn("dbo.S016_Sistema_Status", "S016_Build", c => c.String(maxLength: 10));
            AlterColumn("dbo.S016_Sistema_Status", "S016_Versao", c => c.String(nullable: false, maxLength: 10));
            DropColumn("dbo.C006_SoftwaresComercializados", "C006_Build");
        }
    }
}
