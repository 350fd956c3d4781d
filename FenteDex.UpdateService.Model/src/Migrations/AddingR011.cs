/*
 * Entity Framework migration whose Up creates a join table pairing S015_Timeline and
 * C003_EntidadesDeRelacionamentos rows under a composite primary key and adds a required
 * C003_Cliente_ID column to S015_Timeline, while Down removes both.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
using System;
using System.Data.Entity.Migrations;

public partial class AddingR011 : DbMigration
{
public override void Up()
{
CreateTable(
"dbo.R012_S015xC003",
c => new
{
C003_ID = c.Int(nullable: false),
S015_ID = c.Int(nullable: false),
})
.PrimaryKey(t => new { t.C003_ID, t.S015_ID })
.ForeignKey("dbo.S015_Timeline", t => t.S015_ID)
.ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID)
.Index(t => t.C003_ID)
.Index(t => t.S015_ID);

AddColumn("dbo.S015_Timeline", "C003_Cliente_ID", c => c.Int(nullable: false));
}

public override void Down()
{
// Reverses Up, dropping the join table's foreign keys and indexes before the table itself.
DropForeignKey("dbo.R012_S015xC003", "C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
DropForeignKey("dbo.R012_S015xC003", "S015_ID", "dbo.S015_Timeline");
DropIndex("dbo.R012_S015xC003", new[] { "S015_ID" });
DropIndex("dbo.R012_S015xC003", new[] { "C003_ID" });
DropColumn("dbo.S015_Timeline", "C003_Cliente_ID");
DropTable("dbo.R012_S015xC003");
}
}
}
