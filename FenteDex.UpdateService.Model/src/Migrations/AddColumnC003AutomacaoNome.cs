/*
 * Adds one nullable text column of at most 20 characters to C003_EntidadesDeRelacionamentos, and
 * Down drops that same column to return the schema to its earlier shape.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnC003AutomacaoNome : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoModeloNome", c => c.String(maxLength: 20));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoModeloNome");
        }
    }
}
