namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ExceptionType : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(ExceptionType));
        
        public override void Up()
        {
            AddColumn("upd.S006_Releases_Excecoes", "S006_Type", c => c.Int(nullable: false));
            AlterColumn("upd.S006_Releases_Excecoes", "S006_Excecao", c => c.String(nullable: false, maxLength: 255, fixedLength: true, unicode: false));
        }
        
        public override void Down()
        {
            AlterColumn("upd.S006_Releases_Excecoes", "S006_Excecao", c => c.String(nullable: false, storeType: "ntext"));
            DropColumn("upd.S006_Releases_Excecoes", "S006_Type");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201506241029122_ExceptionType"; }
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
