namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class VarcharColumnsCorrect : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(VarcharColumnsCorrect));
        
        public override void Up()
        {
            AlterColumn("upd.S006_Releases_Excecoes", "S006_Excecao", c => c.String(nullable: false, maxLength: 255, unicode: false));
            AlterColumn("upd.S007_AlteracoesCredenciais", "S007_Status", c => c.String(nullable: false, maxLength: 1, unicode: false));
        }
        
        public override void Down()
        {
            AlterColumn("upd.S007_AlteracoesCredenciais", "S007_Status", c => c.String(nullable: false, maxLength: 1, fixedLength: true, unicode: false));
            AlterColumn("upd.S006_Releases_Excecoes", "S006_Excecao", c => c.String(nullable: false, maxLength: 255, fixedLength: true, unicode: false));
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201506241250288_VarcharColumnsCorrect"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
