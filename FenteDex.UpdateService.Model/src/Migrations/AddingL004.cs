/*
 * Creates the L004_DownloadQueue table on Up and drops it with its rows on Down; the table has no
 * foreign keys or indexes beyond its primary key.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingL004 : DbMigration
    {
        public override void Up()
        {
            // C003_Id is the primary key and is not an identity, so callers supply it and each
            // C003_Id can hold at most one queue row.
            CreateTable(
                "dbo.L004_DownloadQueue",
                c => new
                    {
                        C003_Id = c.Int(nullable: false),
                        EntidadeNome = c.String(nullable: false, maxLength: 15, unicode: false),
                        DataComunicacao = c.DateTime(nullable: false),
                        L003_Id = c.Guid(nullable: false),
                        LastId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.C003_Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.L004_DownloadQueue");
        }
    }
}
