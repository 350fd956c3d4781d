/*
 * Entity Framework migration that drops the C003_ID column from dbo.C002_Enderecos; Down re-adds
 * it as a nullable int without its former values.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveC003FromC002 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.C002_Enderecos", "C003_ID");
        }
        
        public override void Down()
        {
            AddColumn("dbo.C002_Enderecos", "C003_ID", c => c.Int());
        }
    }
}
