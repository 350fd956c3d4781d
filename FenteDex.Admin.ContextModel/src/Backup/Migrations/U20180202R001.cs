/*
 * Entity Framework migration that creates the dbo.L004_Solicitacoes_Download table and ties each
 * row to a dbo.C001_Clientes row through a required foreign key. Up builds the table with an
 * identity primary key, then adds the foreign key and an index on the key column. Down takes these
 * apart in reverse order.
 */
namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public class U20180202R001 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.L004_Solicitacoes_Download",
                c => new
                    {
                        L004_ID = c.Int(nullable: false, identity: true),
                        C001_ClienteID = c.Int(nullable: false),
                        L004_Data_Solicitacao = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L004_Login_Usuario = c.String(nullable: false, maxLength: 100, unicode: false),
                        L004_CNPJ_CPF = c.String(maxLength: 8000, unicode: false),
                        L004_Situacao = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.L004_ID)
                .ForeignKey("dbo.C001_Clientes", t => t.C001_ClienteID)
                .Index(t => t.C001_ClienteID);
            
        }
        
        public override void Down()
        {
            // The foreign key and then the index are removed before the table is dropped, which is
            // the reverse of the order Up built them.
            DropForeignKey("dbo.L004_Solicitacoes_Download", "C001_ClienteID", "dbo.C001_Clientes");
            DropIndex("dbo.L004_Solicitacoes_Download", new[] { "C001_ClienteID" });
            DropTable("dbo.L004_Solicitacoes_Download");
        }
    }
}
