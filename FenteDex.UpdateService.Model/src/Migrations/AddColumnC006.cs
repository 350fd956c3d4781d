/*
 * Lets a C006 row point to a parent row in the same table: Up adds a nullable int column, indexes
 * it, and adds a foreign key to the table's own C006_ID.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnC006 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C006_SoftwaresComercializados", "C006_Parente_ID", c => c.Int());
            CreateIndex("dbo.C006_SoftwaresComercializados", "C006_Parente_ID");
            AddForeignKey("dbo.C006_SoftwaresComercializados", "C006_Parente_ID", "dbo.C006_SoftwaresComercializados", "C006_ID");
        }
        
        public override void Down()
        {
            // Down reverses Up in reverse order, since the constraint depends on the index and
            // column and must go first.
            DropForeignKey("dbo.C006_SoftwaresComercializados", "C006_Parente_ID", "dbo.C006_SoftwaresComercializados");
            DropIndex("dbo.C006_SoftwaresComercializados", new[] { "C006_Parente_ID" });
            DropColumn("dbo.C006_SoftwaresComercializados", "C006_Parente_ID");
        }
    }
}
