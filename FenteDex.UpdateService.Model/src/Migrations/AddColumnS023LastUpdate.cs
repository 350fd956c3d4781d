/*
 * Entity Framework migration that adds a required last-update timestamp column to
 * dbo.S023_Equipamento and removes it on rollback.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnS023LastUpdate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.S023_Equipamento", "S023_DataUltimaAtualizacao", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            // Undoes Up exactly, and any stored update dates are lost with the column.
            DropColumn("dbo.S023_Equipamento", "S023_DataUltimaAtualizacao");
        }
    }
}
