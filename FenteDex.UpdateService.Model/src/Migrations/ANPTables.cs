/*
 * Creates the dbo.S021_ANP_Produtos table on upgrade and drops it on downgrade.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ANPTables : DbMigration
    {
        public override void Up()
        {
            // All four columns are required non-Unicode (varchar) strings; the primary key
            // combines S021_ID and S021_Nome, so one ID may repeat with a different name.
            CreateTable(
                "dbo.S021_ANP_Produtos",
                c => new
                    {
                        S021_ID = c.String(nullable: false, maxLength: 9, unicode: false),
                        S021_Nome = c.String(nullable: false, maxLength: 95, unicode: false),
                        S021_Sigla = c.String(nullable: false, maxLength: 25, unicode: false),
                        S021_Unidade = c.String(nullable: false, maxLength: 5, unicode: false),
                    })
                .PrimaryKey(t => new { t.S021_ID, t.S021_Nome });
            
        }
        
        public override void Down()
        {
            // Dropping the table also removes every row stored in it.
            DropTable("dbo.S021_ANP_Produtos");
        }
    }
}
