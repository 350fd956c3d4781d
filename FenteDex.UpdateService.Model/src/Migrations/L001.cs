/*
 * Creates a table that stores an IPAdress and a LastOn time for rows of
 * C003_EntidadesDeRelacionamentos; Down removes it.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class L001 : DbMigration
    {
        public override void Up()
        {
            // C003_Id is both the primary key and the foreign key, so each related row has at most
            // one row here. A maxLength of 15 fits dotted text such as 255.255.255.255.
            CreateTable(
                "dbo.L001_EntityHostAddress",
                c => new
                    {
                        C003_Id = c.Int(nullable: false),
                        IPAdress = c.String(nullable: false, maxLength: 15),
                        LastOn = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.C003_Id)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_Id)
                .Index(t => t.C003_Id);
        }
        
        public override void Down()
        {
            // Drops the key and index before the table, reversing Up's order.
            DropForeignKey("dbo.L001_EntityHostAddress", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L001_EntityHostAddress", new[] { "C003_Id" });
            DropTable("dbo.L001_EntityHostAddress");
        }
    }
}
