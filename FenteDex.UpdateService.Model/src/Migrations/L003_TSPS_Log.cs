/*
 * Creates the L003_TSPS_Log table, linked to C003_EntidadesDeRelacionamentos through C003_Id; Down
 * removes the foreign key, then the index, then the table, reversing Up.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class L003_TSPS_Log : DbMigration
    {
        public override void Up()
        {
            // The database generates L003_Id, while C003_Id is required and indexed, so each log
            // row must point to an existing C003_EntidadesDeRelacionamentos row; only
            // L003_Versao_TSPS may be null.
            CreateTable(
                "dbo.L003_TSPS_Log",
                c => new
                    {
                        L003_Id = c.Int(nullable: false, identity: true),
                        L003_TempoSincronizacao = c.Int(nullable: false),
                        C003_Id = c.Int(nullable: false),
                        L003_Data = c.DateTime(nullable: false),
                        L003_FabricanteTSPS = c.String(nullable: false),
                        L003_Versao_TSPS = c.String(),
                    })
                .PrimaryKey(t => t.L003_Id)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_Id)
                .Index(t => t.C003_Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.L003_TSPS_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L003_TSPS_Log", new[] { "C003_Id" });
            DropTable("dbo.L003_TSPS_Log");
        }
    }
}
