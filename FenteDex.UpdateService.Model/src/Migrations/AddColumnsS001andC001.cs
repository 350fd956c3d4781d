/*
 * An Entity Framework 6 code-based migration that adds two required long columns and changes the
 * string columns of dbo.L002_TSBM_Log to non-Unicode types. Down reverses each of those changes.
 * This partial class pairs with the generated metadata half, which supplies the migration Id that
 * orders it among other migrations and the stored Target model snapshot.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddColumnsS001andC001 : DbMigration
    {
        public override void Up()
        {
            // Both new columns are non-nullable, and no defaultValue is given here, so the value
            // that rows already in these tables receive is left to the migration SQL generator.
            AddColumn("dbo.C001_Municipios", "C001_IBGE", c => c.Long(nullable: false));
            AddColumn("dbo.S001_UnidadesFederativas", "S001_Codigo", c => c.Long(nullable: false));
            // On SQL Server, unicode: false maps to varchar instead of nvarchar. Each length and
            // nullability here matches its Down counterpart, so only the encoding changes, and
            // characters the code page cannot hold may not survive the conversion.
            AlterColumn("dbo.L002_TSBM_Log", "L002_Servidor", c => c.String(nullable: false, maxLength: 50, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Database", c => c.String(nullable: false, maxLength: 50, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Local_Backup", c => c.String(nullable: false, maxLength: 150, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Arquivo_Backup", c => c.String(nullable: false, maxLength: 50, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Dia_Semana", c => c.String(nullable: false, maxLength: 7, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Horario_Fixo", c => c.String(nullable: false, maxLength: 5, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Intervalo", c => c.String(nullable: false, maxLength: 5, unicode: false));
            // The nullable argument is omitted, so the three e-mail columns stay nullable.
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1", c => c.String(maxLength: 150, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2", c => c.String(maxLength: 150, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3", c => c.String(maxLength: 150, unicode: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Tempo_Estimado", c => c.String(nullable: false, maxLength: 5, unicode: false));
            // With no maxLength the column becomes varchar(max).
            AlterColumn("dbo.L002_TSBM_Log", "L002_Mensagem_TSBM", c => c.String(nullable: false, unicode: false));
            // No options other than encoding, so the column is a nullable varchar(max).
            AlterColumn("dbo.L002_TSBM_Log", "L002_Versao_TSBM", c => c.String(unicode: false));
        }
        
        /// <summary>
        /// Undoes Up: it drops the added columns and restores the Unicode string types, with the
        /// column alterations listed in reverse order.
        /// </summary>
        public override void Down()
        {
            // Dropping the column discards any values stored in it; running Up again recreates it
            // without them.
            DropColumn("dbo.C001_Municipios", "C001_IBGE");
            DropColumn("dbo.S001_UnidadesFederativas", "S001_Codigo");
            // A bare c.String() gives a nullable nvarchar(max).
            AlterColumn("dbo.L002_TSBM_Log", "L002_Versao_TSBM", c => c.String());
            AlterColumn("dbo.L002_TSBM_Log", "L002_Mensagem_TSBM", c => c.String(nullable: false));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Tempo_Estimado", c => c.String(nullable: false, maxLength: 5));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3", c => c.String(maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2", c => c.String(maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1", c => c.String(maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Intervalo", c => c.String(nullable: false, maxLength: 5));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Horario_Fixo", c => c.String(nullable: false, maxLength: 5));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Dia_Semana", c => c.String(nullable: false, maxLength: 7));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Arquivo_Backup", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Local_Backup", c => c.String(nullable: false, maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Database", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Servidor", c => c.String(nullable: false, maxLength: 50));
        }
    }
}
