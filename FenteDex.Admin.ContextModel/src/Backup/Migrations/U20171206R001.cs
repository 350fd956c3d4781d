/*
 * Entity Framework migration that adds a nullable datetime2 column with precision 7 to
 * dbo.L001_Log_Restauracao, and Down drops that column again.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20171206R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L001_Log_Restauracao", "L001_Data_Solicitacao_Novo_Backup", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }

        public override void Down()
        {
            DropColumn("dbo.L001_Log_Restauracao", "L001_Data_Solicitacao_Novo_Backup");
        }
    }
}
