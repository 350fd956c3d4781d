namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class AddColumnC026_Inspected : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C026_ControleVeiculos", "C026_Vistoriado", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C026_ControleVeiculos", "C026_Vistoriado");
        }
    }
}
