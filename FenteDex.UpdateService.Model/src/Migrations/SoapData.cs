/*
 * Adds four columns to dbo.S020_ServicosSefaz on upgrade and drops the same four on downgrade.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SoapData : DbMigration
    {
        public override void Up()
        {
            // The three string columns are nullable non-Unicode (varchar) columns, so existing
            // rows get null; only S020_HasHeader is required.
            AddColumn("dbo.S020_ServicosSefaz", "S020_SoapAction", c => c.String(maxLength: 400, unicode: false));
            AddColumn("dbo.S020_ServicosSefaz", "S020_TargetNS", c => c.String(maxLength: 400, unicode: false));
            AddColumn("dbo.S020_ServicosSefaz", "S020_HasHeader", c => c.Boolean(nullable: false));
            AddColumn("dbo.S020_ServicosSefaz", "S020_BodyTagName", c => c.String(maxLength: 30, unicode: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order in which Up adds them.
            DropColumn("dbo.S020_ServicosSefaz", "S020_BodyTagName");
            DropColumn("dbo.S020_ServicosSefaz", "S020_HasHeader");
            DropColumn("dbo.S020_ServicosSefaz", "S020_TargetNS");
            DropColumn("dbo.S020_ServicosSefaz", "S020_SoapAction");
        }
    }
}
