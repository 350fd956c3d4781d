namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class S020 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.S020_ServicosSefaz",
                c => new
                    {
                        S020_Id = c.Int(nullable: false, identity: true),
                        S020_UF = c.String(nullable: false, maxLength: 78),
                        S020_Modelo = c.String(nullable: false, maxLength: 2),
                        S020_Ambiente = c.Int(nullable: false),
                        S020_Servico = c.String(nullable: false, maxLength: 30),
                        S020_Url = c.String(nullable: false, maxLength: 400),
                        S020_VersaoLayout = c.String(nullable: false, maxLength: 5),
                    })
                .PrimaryKey(t => t.S020_Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.S020_ServicosSefaz");
        }
    }
}
