namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class L002_TSBM_Log_2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(L002_TSBM_Log_2));
        
        string IMigrationMetadata.Id
        {
            get { return "201510081337015_L002_TSBM_Log_2"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1", c => c.String(maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2", c => c.String(maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3", c => c.String(maxLength: 150));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario3", c => c.String(nullable: false, maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario2", c => c.String(nullable: false, maxLength: 150));
            AlterColumn("dbo.L002_TSBM_Log", "L002_Email_Destinatario1", c => c.String(nullable: false, maxLength: 150));
        }
    }
}
