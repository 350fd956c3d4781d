/*
 * Replaces nine scheduling and e-mail columns of the log table with one new non-Unicode text
 * column, and Down puts the nine back and removes the new one.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class L002_TSBM_Log4 : DbMigration
    {
        public override void Up()
        {
            // The new column is nullable with no length limit, so existing rows simply receive
            // null.
            AddColumn("dbo.L002_TSBM_Log", "L002_EventLog_TSBM", c => c.String(unicode: false));
            // Dropping these columns discards their stored values; Down re-creates the columns but
            // cannot bring the data back.
            DropColumn("dbo.L002_TSBM_Log", "L002_Dia_Semana");
            DropColumn("dbo.L002_TSBM_Log", "L002_Tipo_Agendamento");
            DropColumn("dbo.L002_TSBM_Log", "L002_Horario_Fixo");
            DropColumn("dbo.L002_TSBM_Log", "L002_Intervalo");
            DropColumn("dbo.L002_TSBM_Log", "L002_Enviar_Email");
            DropColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1");
            DropColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2");
            DropColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3");
            DropColumn("dbo.L002_TSBM_Log", "L002_Tempo_Estimado");
        }
        
        public override void Down()
        {
            // Each column is re-created with the type, width and nullability listed here, for
            // example L002_Dia_Semana as up to 7 non-Unicode characters and required.
            AddColumn("dbo.L002_TSBM_Log", "L002_Tempo_Estimado", c => c.String(nullable: false, maxLength: 5, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3", c => c.String(maxLength: 150, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2", c => c.String(maxLength: 150, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1", c => c.String(maxLength: 150, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Enviar_Email", c => c.Boolean(nullable: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Intervalo", c => c.String(nullable: false, maxLength: 5, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Horario_Fixo", c => c.String(nullable: false, maxLength: 5, unicode: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Tipo_Agendamento", c => c.Int(nullable: false));
            AddColumn("dbo.L002_TSBM_Log", "L002_Dia_Semana", c => c.String(nullable: false, maxLength: 7, unicode: false));
            // The column added by Up is removed only after the old columns have been restored.
            DropColumn("dbo.L002_TSBM_Log", "L002_EventLog_TSBM");
        }
    }
}
