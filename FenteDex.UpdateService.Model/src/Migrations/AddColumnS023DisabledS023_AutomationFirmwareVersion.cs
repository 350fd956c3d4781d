/*
 * Entity Framework schema migration that adds a non-nullable disabled flag and a non-Unicode
 * automation firmware version string to dbo.S023_Equipamento, and drops both columns again when
 * rolled back.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnS023DisabledS023_AutomationFirmwareVersion : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.S023_Equipamento", "S023_Desativado", c => c.Boolean(nullable: false));
            AddColumn("dbo.S023_Equipamento", "S023_VersaoFirmwareAutomacao", c => c.String(maxLength: 8000, unicode: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse order of Up, undoing its changes.
            DropColumn("dbo.S023_Equipamento", "S023_VersaoFirmwareAutomacao");
            DropColumn("dbo.S023_Equipamento", "S023_Desativado");
        }
    }
}
