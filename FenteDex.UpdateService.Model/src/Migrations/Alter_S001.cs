/*
 * Adds a required boolean S001_IsNFeContigencia column to dbo.S001_UnidadesFederativas and drops
 * it on rollback.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class Alter_S001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.S001_UnidadesFederativas", "S001_IsNFeContigencia", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored flag value.
            DropColumn("dbo.S001_UnidadesFederativas", "S001_IsNFeContigencia");
        }
    }
}
