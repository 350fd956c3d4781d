/*
 * Adds a nullable GUID column to the C006 table, so existing rows get null; Down drops the column
 * and any values stored in it.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnC006_GuidSistema : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C006_SoftwaresComercializados", "C006_Guid_Sistema", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.C006_SoftwaresComercializados", "C006_Guid_Sistema");
        }
    }
}
