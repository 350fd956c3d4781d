/*
 * Adds a nullable text column of up to 500 characters to R008_ER_SC_Modules, and Down removes that
 * one column again.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnR008Product : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.R008_ER_SC_Modules", "R008_Produto", c => c.String(maxLength: 500));
        }
        
        public override void Down()
        {
            DropColumn("dbo.R008_ER_SC_Modules", "R008_Produto");
        }
    }
}
