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
            DropTable("dbo.L005_ReleasesTelemetry");
        }
        
        public override void Down()
        {
            CreateIndex("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID");
            AddForeignKey("dbo.L005_ReleasesTelemetry", "C003Entity_C003_ID", "dbo.C003_EntidadesDeRelacionamentos", "C003_ID");
        }
    }
}
