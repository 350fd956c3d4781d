using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace FenteDex.UpdateService.Model.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ChunckChanges : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ChunckChanges));

        string IMigrationMetadata.Id
        {
            get { return "201507021403167_ChunckChanges"; }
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
            RenameColumn("upd.S004_Releases", "S004_ProductId", "S004_IdProduto");
            CreateTable(
                "upd.S010_ReleasesChuncks",
                c => new
                    {
                        S005_Id = c.Int(nullable: false),
                        S010_Id = c.Int(nullable: false, identity: true),
                        S010_ChunckSize = c.Long(nullable: false),
                        S010_Chunck = c.Binary(),
                    })
                .PrimaryKey(t => new { t.S005_Id, t.S010_Id })
                .ForeignKey("upd.S005_Releases_Anexos", t => t.S005_Id)
                .Index(t => t.S005_Id);
            
            RenameColumn("upd.S005_Releases_Anexos", "S005_NomeAnexo", "S005_Nome");
            AlterColumn("upd.S005_Releases_Anexos", "S005_Nome", c => c.String(nullable: false, maxLength: 100, unicode: false));
            AddColumn("upd.S005_Releases_Anexos", "S005_Tamanho", c => c.Long(nullable: false));
            AddColumn("upd.S005_Releases_Anexos", "S005_Hash", c => c.String(nullable: false, maxLength: 80, unicode: false));
            AddColumn("upd.S005_Releases_Anexos", "S005_Parametros", c => c.String(unicode: false));
            RenameColumn("upd.S006_Releases_Excecoes", "S006_Type", "S006_Tipo");
            AlterColumn("upd.S004_Releases", "S004_Nome", c => c.String(nullable: false, maxLength: 30, unicode: false));
            AlterColumn("upd.S004_Releases", "S004_Versao", c => c.String(nullable: false, maxLength: 15, unicode: false));
            AlterColumn("upd.S005_Releases_Anexos", "S005_Tipo", c => c.String(nullable: false, maxLength: 3, unicode: false));
            AlterColumn("upd.S005_Releases_Anexos", "S005_Anexo", c => c.Binary());
            DropColumn("upd.S005_Releases_Anexos", "S005_Parameters");
        }
        
        public override void Down()
        {
            AddColumn("upd.S006_Releases_Excecoes", "S006_Type", c => c.Int(nullable: false));
            AddColumn("upd.S005_Releases_Anexos", "S005_Parameters", c => c.String());
            AddColumn("upd.S005_Releases_Anexos", "S005_NomeAnexo", c => c.String(nullable: false, maxLength: 100));
            DropForeignKey("upd.S010_ReleasesChuncks", "S005_Id", "upd.S005_Releases_Anexos");
            DropIndex("upd.S010_ReleasesChuncks", new[] { "S005_Id" });
            AlterColumn("upd.S005_Releases_Anexos", "S005_Anexo", c => c.Binary(nullable: false));
            AlterColumn("upd.S005_Releases_Anexos", "S005_Tipo", c => c.String(nullable: false, maxLength: 3));
            AlterColumn("upd.S004_Releases", "S004_Versao", c => c.String(nullable: false, maxLength: 15));
            AlterColumn("upd.S004_Releases", "S004_Nome", c => c.String(nullable: false, maxLength: 30));
            DropColumn("upd.S006_Releases_Excecoes", "S006_Tipo");
            DropColumn("upd.S005_Releases_Anexos", "S005_Parametros");
            DropColumn("upd.S005_Releases_Anexos", "S005_Hash");
            DropColumn("upd.S005_Releases_Anexos", "S005_Tamanho");
            DropColumn("upd.S005_Releases_Anexos", "S005_Nome");
            DropTable("upd.S010_ReleasesChuncks");
            RenameColumn("upd.S004_Releases", "S004_IdProduto", "S004_ProductId");
        }
    }
}
