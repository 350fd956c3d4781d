namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class L002_TSBM_Log : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(L002_TSBM_Log));
        
        string IMigrationMetadata.Id
        {
            get { return "201510071823415_L002_TSBM_Log"; }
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
            CreateTable(
                "dbo.L002_TSBM_Log",
                c => new
                    {
                        L002_Id = c.Int(nullable: false, identity: true),
                        C003_Id = c.Int(nullable: false),
                        L002_GuidLog = c.String(nullable: false, maxLength: 50),
                        L002_ModuloLog = c.String(nullable: false, maxLength: 50),
                        L002_AcaoLog = c.String(nullable: false, maxLength: 150),
                        L002_NumeroDoc1Log = c.String(nullable: false, maxLength: 50),
                        L002_DataHoraLog = c.String(nullable: false, maxLength: 7),
                        L002_LogOK = c.Int(nullable: false),
                        L002_CodigoUsuarioLog = c.String(nullable: false, maxLength: 5),
                        L002_CodigoFilialLog = c.String(nullable: false, maxLength: 5),
                        L002_FechamentoMensal = c.Boolean(nullable: false),
                        L002_Email_Destinatario1 = c.String(nullable: false, maxLength: 150),
                        L002_Email_Destinatario2 = c.String(nullable: false, maxLength: 150),
                        L002_Email_Destinatario3 = c.String(nullable: false, maxLength: 150),
                        L002_Email_DataEnvio = c.DateTime(nullable: false),
                        L002_Email_DataRespostaEnvio = c.DateTime(nullable: false),
                        L002_Email_MotivoEnvio = c.String(nullable: false, maxLength: 5),
                        L002_Email_MensagemEnvio = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.L002_Id)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_Id)
                .Index(t => t.C003_Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.L002_TSBM_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L002_TSBM_Log", new[] { "C003_Id" });
            DropTable("dbo.L002_TSBM_Log");
        }
    }
}
