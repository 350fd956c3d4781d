namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "201501051310588_Initial"; }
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
                "upd.S004_Releases",
                c => new
                    {
                        S004_Id = c.Guid(nullable: false),
                        S004_Versao = c.Int(nullable: false),
                        S004_Roteiro = c.String(nullable: false, maxLength: 30),
                        S004_HashArquivo = c.String(nullable: false, maxLength: 10),
                        S004_Tamanho = c.Int(nullable: false),
                        S004_DataRelease = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.S004_Id);
            
            CreateTable(
                "upd.S005_Releases_Anexos",
                c => new
                    {
                        S005_Id = c.Int(nullable: false, identity: true),
                        S004_Id = c.Guid(nullable: false),
                        S005_Tipo = c.String(nullable: false, maxLength: 3),
                        S005_NomeAnexo = c.String(nullable: false, maxLength: 100),
                        S005_Anexo = c.Binary(nullable: false),
                    })
                .PrimaryKey(t => t.S005_Id)
                .ForeignKey("upd.S004_Releases", t => t.S004_Id)
                .Index(t => t.S004_Id);
            
            CreateTable(
                "upd.S006_Releases_Excecoes",
                c => new
                    {
                        S006_Id = c.Int(nullable: false, identity: true),
                        S004_Id = c.Guid(nullable: false),
                        S006_Excecao = c.String(nullable: false, storeType: "ntext"),
                    })
                .PrimaryKey(t => t.S006_Id)
                .ForeignKey("upd.S004_Releases", t => t.S004_Id)
                .Index(t => t.S004_Id);
            
            CreateTable(
                "upd.S007_AlteracoesCredenciais",
                c => new
                    {
                        S007_ID = c.Int(nullable: false),
                        S007_Estado = c.Int(nullable: false),
                        MachineInfo_ID = c.Guid(nullable: false),
                        S007_DataAnterior = c.DateTime(nullable: false),
                        S007_DataNova = c.DateTime(),
                        S007_DataTrasmissao = c.DateTime(),
                        S007_Request = c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false),
                    })
                .PrimaryKey(t => t.S007_ID);
            
            CreateTable(
                "upd.S008_Clientes_ServidorInfo",
                c => new
                    {
                        C001_Id = c.Int(nullable: false),
                        C003_Id = c.Guid(nullable: false),
                        C003_MachineName = c.String(nullable: false, maxLength: 10, unicode: false),
                        C003_UpdaterVersao = c.Int(nullable: false),
                        C003_UpdaterPath = c.String(nullable: false, maxLength: 300, unicode: false),
                        C003_UpdaterExe = c.String(nullable: false, maxLength: 100, unicode: false),
                        C003_UpdaterOrigem = c.String(nullable: false, maxLength: 15, unicode: false),
                        C003_UpdaterMacAdress = c.String(nullable: false, maxLength: 128, unicode: false),
                        C003_DataAtualizacao = c.Int(nullable: false),
                        C003_DataInsercao = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.C003_Id);
            
            CreateTable(
                "upd.S009_Clientes_EstacoesInfo",
                c => new
                    {
                        C001_Id = c.Int(nullable: false),
                        C003_Id = c.Guid(nullable: false),
                        C002_MachineName = c.String(nullable: false, maxLength: 128, unicode: false),
                        C002_Codigo = c.String(nullable: false, maxLength: 128, unicode: false),
                        C002_Versao = c.String(nullable: false, maxLength: 3, unicode: false),
                        C002_RoteiroAtual = c.String(nullable: false, maxLength: 128, unicode: false),
                        C002_UpdaterVersao = c.Int(nullable: false),
                        C002_IP = c.String(nullable: false, maxLength: 15, unicode: false),
                        C002_UpdaterPath = c.String(maxLength: 128, unicode: false),
                        C002_DataUltimaAtualizacao = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.C003_Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("upd.S006_Releases_Excecoes", "S004_Id", "upd.S004_Releases");
            DropForeignKey("upd.S005_Releases_Anexos", "S004_Id", "upd.S004_Releases");
            DropIndex("upd.S006_Releases_Excecoes", new[] { "S004_Id" });
            DropIndex("upd.S005_Releases_Anexos", new[] { "S004_Id" });
            DropTable("upd.S009_Clientes_EstacoesInfo");
            DropTable("upd.S008_Clientes_ServidorInfo");
            DropTable("upd.S007_AlteracoesCredenciais");
            DropTable("upd.S006_Releases_Excecoes");
            DropTable("upd.S005_Releases_Anexos");
            DropTable("upd.S004_Releases");
        }
    }
}
