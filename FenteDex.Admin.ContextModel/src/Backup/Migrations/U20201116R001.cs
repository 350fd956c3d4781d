/*
 * Replaces the single restore count in the statistics table with three required integer counters
 * for success, processing and downloading.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20201116R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.S002_Estatisticas", "S002_Quantidade_Sucesso", c => c.Int(nullable: false));
            AddColumn("dbo.S002_Estatisticas", "S002_Quantidade_Processando", c => c.Int(nullable: false));
            AddColumn("dbo.S002_Estatisticas", "S002_Quantidade_Downloading", c => c.Int(nullable: false));
            // The old column is dropped only after the new counters are added, and its values are
            // not copied into them.
            DropColumn("dbo.S002_Estatisticas", "S002_Quantidade_Restauracao");
        }
        
        public override void Down()
        {
            // The restored column comes back empty of its earlier values, and the three counters'
            // data is lost when they are dropped.
            AddColumn("dbo.S002_Estatisticas", "S002_Quantidade_Restauracao", c => c.Int(nullable: false));
            DropColumn("dbo.S002_Estatisticas", "S002_Quantidade_Downloading");
            DropColumn("dbo.S002_Estatisticas", "S002_Quantidade_Processando");
            DropColumn("dbo.S002_Estatisticas", "S002_Quantidade_Sucesso");
        }
    }
}
