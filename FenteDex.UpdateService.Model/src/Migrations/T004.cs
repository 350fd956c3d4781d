/*
 * Registers a migration step whose Up and Down change no schema.
 */
using System.Data.Entity.Migrations;

namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class T004 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
