/*
 * Entity Framework migration that drops the L005_ReleasesTelemetry table and widens both status
 * columns of dbo.S018_Backup_Restore_Clientes from 10 to 100 characters. Down recreates the table
 * with its five-column composite key and narrows the columns back. It then restores the index and
 * the foreign key to C003_EntidadesDeRelacionamentos, but none of the table's former rows.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Alter_S018 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and its index are removed before the table they belong to is
            // dropped.
            DropForeignKey("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L005_ReleasesTelemetry", new[] { "C003Entity_C003_ID" });
            AlterColumn("dbo.S018_Backup_Restore_Clientes", "S018_Status1", c => c.String(nullable: false, maxLength: 100));
            AlterColumn("dbo.S018_Backup_Restore_Clientes", "S018_Status2", c => c.String(maxLength: 100));
            DropTable("dbo.L005_ReleasesTelemetry");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.L005_ReleasesTelemetry",
                c => new
                    {
                        C003_Id = c.Int(nullable: false),
                        L005_IdProduto = c.Guid(nullable: false),
                        L005_VersaoProduto = c.String(nullable: false, maxLength: 15),
                        L005_BuildProduto = c.Int(nullable: false),
                        L005_DataLiberacao = c.DateTime(nullable: false),
                        L005_DataValidade = c.DateTime(nullable: false),
                        L005_SaldoLiberacao = c.Int(nullable: false),
                        L005_CriticidadeRelease = c.DateTime(nullable: false),
                        L005_PrazoAtualizacao = c.Int(),
                        C003Entity_C003_ID = c.Int(),
                    })
                .PrimaryKey(t => new { t.C003_Id, t.L005_IdProduto, t.L005_VersaoProduto, t.L005_BuildProduto, t.L005_DataLiberacao });
            
            // Narrowing back to 10 characters fails if any stored status value is longer than
            // that.
            AlterColumn("dbo.S018_Backup_Restore_Clientes", "S018_Status2", c => c.String(maxLength: 10));
            AlterColumn("dbo.S018_Backup_Restore_Clientes", "S018_Status1", c => c.String(nullable: false, maxLength: 10));
            // The index and foreign key are added only after CreateTable, since both need the
            // table to exist.
            CreateIndex("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID");
            AddForeignKey("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID", "dbo.C003_EntidadesDeRelacionamentos", "C003_ID");
        }
    }
}
