namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class S020_Changes : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.S020_ServicosSefaz", "S020_Modelo", c => c.String(nullable: false, maxLength: 10));
            CreateIndex("dbo.S020_ServicosSefaz", "S020_Url", unique:true);
        }
        
        public override void Down()
        {
            DropIndex("dbo.S020_ServicosSefaz", new[] { "S020_Url" });
            AlterColumn("dbo.S020_ServicosSefaz", "S020_Modelo", c => c.String(nullable: false, maxLength: 2));
        }
    }
}
