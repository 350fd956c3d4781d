/*
 * Adds a required date-time column, L003_DataComunicacao, to the L003_TSPS_Log table on Up, and
 * drops it with its values on Down.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingL003_DataComunicacao : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L003_TSPS_Log", "L003_DataComunicacao", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.L003_TSPS_Log", "L003_DataComunicacao");
        }
    }
}
