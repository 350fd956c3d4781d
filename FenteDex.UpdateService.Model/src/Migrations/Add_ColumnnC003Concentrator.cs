/*
 * Adds three columns to C003_EntidadesDeRelacionamentos on Up and drops them in the reverse order
 * on Down.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Add_ColumnnC003Concentrator : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_IsAutomacao", c => c.Boolean());
            // Unlike its two neighbours, this integer column is declared non-nullable and has no
            // default value given here.
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoModelo", c => c.Int(nullable: false));
            // Free text, nullable, limited to 20 characters.
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoTipoComunicacao", c => c.String(maxLength: 20));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoTipoComunicacao");
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_AutomacaoModelo");
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_IsAutomacao");
        }
    }
}
