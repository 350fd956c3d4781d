/*
 * Up drops the index on C001_Municipios.S001_UF_S001_Initials but keeps the column; Down recreates
 * the index as non-unique.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class S001xC001_Relationships : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.C001_Municipios", new[] { "S001_UF_S001_Initials" });
        }
        
        public override void Down()
        {
            CreateIndex("dbo.C001_Municipios", "S001_UF_S001_Initials");
        }
    }
}
