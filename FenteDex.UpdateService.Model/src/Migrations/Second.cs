/*
 * Recreates the foreign keys from upd.S005_Releases_Anexos and upd.S006_Releases_Excecoes to
 * upd.S004_Releases with cascade delete; Down puts them back without it.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Second : DbMigration
    {
        public override void Up()
        {
            // Each key is dropped first because AddForeignKey creates a new constraint rather than
            // changing the existing one.
            DropForeignKey("upd.S005_Releases_Anexos", "S004_Id", "upd.S004_Releases");
            DropForeignKey("upd.S006_Releases_Excecoes", "S004_Id", "upd.S004_Releases");
            // Deleting an S004 release row now also deletes its S005 and S006 rows.
            AddForeignKey("upd.S005_Releases_Anexos", "S004_Id", "upd.S004_Releases", "S004_Id", cascadeDelete: true);
            AddForeignKey("upd.S006_Releases_Excecoes", "S004_Id", "upd.S004_Releases", "S004_Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("upd.S006_Releases_Excecoes", "S004_Id", "upd.S004_Releases");
            DropForeignKey("upd.S005_Releases_Anexos", "S004_Id", "upd.S004_Releases");
            // Re-added without cascade delete.
            AddForeignKey("upd.S006_Releases_Excecoes", "S004_Id", "upd.S004_Releases", "S004_Id");
            AddForeignKey("upd.S005_Releases_Anexos", "S004_Id", "upd.S004_Releases", "S004_Id");
        }
    }
}
