/*
 * Adds the S020_UrlChave column to dbo.S020_ServicosSefaz and drops it again on downgrade.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UrlServicoSefaz : DbMigration
    {
        public override void Up()
        {
            // Nullable varchar of up to 400 characters, so rows already in the table get null.
            AddColumn("dbo.S020_ServicosSefaz", "S020_UrlChave", c => c.String(maxLength: 400, unicode: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.S020_ServicosSefaz", "S020_UrlChave");
        }
    }
}
