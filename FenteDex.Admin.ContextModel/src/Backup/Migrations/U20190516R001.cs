/*
 * Adds six nullable columns to the restore log table for master backup and restore data: one
 * datetime2 date and five non-Unicode strings of up to 8000 characters. The durations and the MD5
 * value are kept as text, not as numeric or time types. Down drops the same six columns in the
 * reverse order of Up, so each migration step undoes the one before it.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.Admin.ContextModel.Backup.Migrations
{
    public class U20190516R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L001_Log_Restauracao", "L001_Data_Ultimo_Mestre", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Backup", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Compressao", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Upload", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Ultima_Restauracao", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_MD5_Ultima_Compressao", c => c.String(maxLength: 8000, unicode: false));
        }

        public override void Down()
        {
            // Dropping these columns also discards any values written to them since Up ran.
            DropColumn("dbo.L001_Log_Restauracao", "L001_MD5_Ultima_Compressao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Ultima_Restauracao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Upload");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Compressao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Backup");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Data_Ultimo_Mestre");
        }
    }
}
