/*
 * Turns L003_TempoSincronizacao from int into a required string and makes L003_Versao_TSPS
 * required; Down restores both.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateL003_TSPS_Log : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.L003_TSPS_Log", "L003_TempoSincronizacao", c => c.String(nullable: false));
            // This fails if any existing row holds null in L003_Versao_TSPS.
            AlterColumn("dbo.L003_TSPS_Log", "L003_Versao_TSPS", c => c.String(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.L003_TSPS_Log", "L003_Versao_TSPS", c => c.String());
            // Converting back to int fails unless every stored value is numeric, such as "12".
            AlterColumn("dbo.L003_TSPS_Log", "L003_TempoSincronizacao", c => c.Int(nullable: false));
        }
    }
}
