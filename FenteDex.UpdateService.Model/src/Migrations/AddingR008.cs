/*
 * Defines an Entity Framework migration whose Up and Down both apply no schema changes.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddingR008 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
