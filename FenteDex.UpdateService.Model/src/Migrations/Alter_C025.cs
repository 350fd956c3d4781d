/*
 * Entity Framework migration that changes C025_Pontos in dbo.C025_Multas from a non-null int to a
 * non-null byte, and back on rollback.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Alter_C025 : DbMigration
    {
        public override void Up()
        {
            // Existing values must fit the byte range 0 to 255 for this conversion to succeed.
            AlterColumn("dbo.C025_Multas", "C025_Pontos", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.C025_Multas", "C025_Pontos", c => c.Int(nullable: false));
        }
    }
}
