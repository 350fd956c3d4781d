/*
 * Adds a nullable date-time column to R008_ER_SC_Modules on Up and drops it on Down; rows present
 * before the change hold null there.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnR008LastCommunication : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.R008_ER_SC_Modules", "R008_UltimaComunicacao", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.R008_ER_SC_Modules", "R008_UltimaComunicacao");
        }
    }
}
