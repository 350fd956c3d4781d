/*
 * Entity Framework migration that adds two nullable int columns to dbo.L001_Log_Restauracao in Up
 * and drops them again in Down.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20171130R001 : DbMigration
    {
        public override void Up()
        {
            // c.Int() with no arguments gives a nullable column, so rows already in the table get
            // null in both new columns.
            AddColumn("dbo.L001_Log_Restauracao", "L001_Quantidade_Total_Chuncks", c => c.Int());
            AddColumn("dbo.L001_Log_Restauracao", "L001_Solicitacao_Novo_Backup", c => c.Int());
        }

        public override void Down()
        {
            DropColumn("dbo.L001_Log_Restauracao", "L001_Solicitacao_Novo_Backup");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Quantidade_Total_Chuncks");
        }
    }
}
