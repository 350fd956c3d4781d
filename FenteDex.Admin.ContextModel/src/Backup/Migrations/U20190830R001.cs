/*
 * Adds a required integer column holding a chunk position to the download requests table, and Down
 * removes it again.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20190830R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L004_Solicitacoes_Download", "L004_PosicaoChunck", c => c.Int(nullable: false));
        }

        public override void Down()
        {
            DropColumn("dbo.L004_Solicitacoes_Download", "L004_PosicaoChunck");
        }
    }
}
