/*
 * Adds a required S020_Desativado flag to dbo.S020_ServicosSefaz and removes it on downgrade.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class S020Desativado : DbMigration
    {
        public override void Up()
        {
            // The default of false fills the new non-null column for rows already in the table.
            AddColumn("dbo.S020_ServicosSefaz", "S020_Desativado", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.S020_ServicosSefaz", "S020_Desativado");
        }
    }
}
