namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Third : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Third));
        
        public override void Up()
        {
            AddColumn("upd.S004_Releases", "S004_ProductId", c => c.Guid(nullable: false));
            AddColumn("upd.S005_Releases_Anexos", "S005_Parameters", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("upd.S005_Releases_Anexos", "S005_Parameters");
            DropColumn("upd.S004_Releases", "S004_ProductId");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201503271318554_Third"; }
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
