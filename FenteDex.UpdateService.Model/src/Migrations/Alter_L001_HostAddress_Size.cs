/*
 * Widens dbo.L001_EntityHostAddress.L001_HostAddress from 15 to 100 fixed-length non-Unicode
 * characters, and narrows it back on rollback.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class Alter_L001_HostAddress_Size : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.L001_EntityHostAddress", "L001_HostAddress", c => c.String(nullable: false, maxLength: 100, fixedLength: true, unicode: false));
        }
        
        public override void Down()
        {
            // Rollback restores the 15-character width, so stored addresses longer than that no
            // longer fit.
            AlterColumn("dbo.L001_EntityHostAddress", "L001_HostAddress", c => c.String(nullable: false, maxLength: 15, fixedLength: true, unicode: false));
        }
    }
}
