/*
 * Registers a migration step whose Up and Down make no schema changes.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RenameTableR011pR012_AddColumnS004 : DbMigration
    {
        public override void Up()
        {
            
        }
        
        public override void Down()
        {
        }
    }
}
