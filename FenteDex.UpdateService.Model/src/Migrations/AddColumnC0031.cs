/*
 * Adds two nullable columns to the C003_EntidadesDeRelacionamentos table when applied and removes
 * them again when rolled back.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnC0031 : DbMigration
    {
        public override void Up()
        {
            // Nullable flag, so rows that already exist hold null in it after the change.
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_CertificadoNoBanco", c => c.Boolean());
            AddColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_VencimentoCertificado", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse order of Up.
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_VencimentoCertificado");
            DropColumn("dbo.C003_EntidadesDeRelacionamentos", "C003_CertificadoNoBanco");
        }
    }
}
