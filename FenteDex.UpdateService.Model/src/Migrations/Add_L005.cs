/*
 * Defines the schema step that creates dbo.L005_ReleaseTelemetry, linked by C003_Id to
 * dbo.C003_EntidadesDeRelacionamentos, and the step that removes it again.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class Add_L005 : DbMigration
    {
        /// <summary>
        /// Every column except L005_EntryPointEventAt is required, so inserts must supply all the
        /// others.
        /// </summary>
        public override void Up()
        {
            // The key spans six columns, so a row is unique per C003_Id, product id, version,
            // build, release date and attachment, and a repeat of all six is rejected.
            CreateTable(
                "dbo.L005_ReleaseTelemetry",
                c => new
                    {
                        C003_Id = c.Int(nullable: false),
                        L005_IdProduto = c.Guid(nullable: false),
                        L005_VersaoProduto = c.String(nullable: false, maxLength: 15),
                        L005_BuildProduto = c.Int(nullable: false),
                        L005_DataLiberacao = c.DateTime(nullable: false),
                        L005_Attachment = c.String(nullable: false, maxLength: 128),
                        L005_HandledExceptionType = c.Long(nullable: false),
                        L005_ExceptionAt = c.DateTime(nullable: false),
                        L005_PingDuration = c.Int(nullable: false),
                        L005_EntryPointEventAt = c.DateTime(),
                    })
                .PrimaryKey(t => new { t.C003_Id, t.L005_IdProduto, t.L005_VersaoProduto, t.L005_BuildProduto, t.L005_DataLiberacao, t.L005_Attachment })
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_Id)
                .Index(t => t.C003_Id);
            
        }
        
        /// <summary>
        /// Undoes Up in reverse order: the foreign key and its index go first, then the table.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.L005_ReleaseTelemetry", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L005_ReleaseTelemetry", new[] { "C003_Id" });
            DropTable("dbo.L005_ReleaseTelemetry");
        }
    }
}
