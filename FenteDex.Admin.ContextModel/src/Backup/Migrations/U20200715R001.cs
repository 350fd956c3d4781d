/*
 * Adds two nullable columns to the restore log table: a restore start date stored as datetime2
 * with precision 7, and a restoring server name stored as a non-Unicode string of up to 8000
 * characters.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20200715R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L001_Log_Restauracao", "L001_Data_Inicio_Restauracao", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Nome_Servidor_Restauracao", c => c.String(maxLength: 8000, unicode: false));
        }

        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("dbo.L001_Log_Restauracao", "L001_Nome_Servidor_Restauracao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Data_Inicio_Restauracao");
        }
    }
}
