/*
 * Both steps are empty, so applying or reverting this migration leaves the schema unchanged.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddKeyTableR008_MachineName : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
