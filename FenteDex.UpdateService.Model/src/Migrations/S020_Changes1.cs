namespace FenteDex.UpdateService.Model.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class S020_Changes1 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.S020_ServicosSefaz", "S020_Ambiente", c => c.Short(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.S020_ServicosSefaz", "S020_Ambiente", c => c.Int(nullable: false));
        }
    }
}
