/*
 * Creates the S023_Equipamento table, with each row tied to one C003_EntidadesDeRelacionamentos
 * row by a required key, and Down removes the table again.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableS023Equipment : DbMigration
    {
        public override void Up()
        {
            // The id is generated by the database, and the three text columns are required and
            // hold at most 50 characters each.
            CreateTable(
                "dbo.S023_Equipamento",
                c => new
                    {
                        S023_Id = c.Int(nullable: false, identity: true),
                        C003_Id = c.Int(nullable: false),
                        S023_Fabricante = c.String(nullable: false, maxLength: 50),
                        S023_Modelo = c.String(nullable: false, maxLength: 50),
                        S023_Descricao = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.S023_Id)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_Id)
                .Index(t => t.C003_Id);
            
        }
        
        public override void Down()
        {
            // Removes the constraint and the index on C003_Id before the table itself, undoing
            // Up's steps in reverse.
            DropForeignKey("dbo.S023_Equipamento", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.S023_Equipamento", new[] { "C003_Id" });
            DropTable("dbo.S023_Equipamento");
        }
    }
}
