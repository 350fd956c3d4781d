/*
 * Drops the release telemetry table and, on rollback, rebuilds its structure along with the
 * nullable link to C003_EntidadesDeRelacionamentos. Up and Down mirror each other: the link is
 * removed before the table and added back after it.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Remove_L005 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and its index are removed first because the table cannot be dropped
            // while they still reference it.
            DropForeignKey("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L005_ReleasesTelemetry", new[] { "C003Entity_C003_ID" });
            // Any telemetry rows are lost here; Down recreates the table empty.
            DropTable("dbo.L005_ReleasesTelemetry");
        }
        
        public override void Down()
        {
            // The key spans five columns together, so one entity may hold several rows for a
            // product when version, build or release date differ.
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
            
            // C003Entity_C003_ID is nullable, so rows in the rebuilt table need not point to an
            // entity.
            CreateIndex("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID");
            AddForeignKey("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID", "dbo.C003_EntidadesDeRelacionamentos", "C003_ID");
        }
    }
}
