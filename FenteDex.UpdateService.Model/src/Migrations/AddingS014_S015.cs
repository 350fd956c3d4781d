/*
 * Creates a group table and a timeline table whose rows each belong to one group, and drops both
 * again on rollback.
 */
using System;
using System.Data.Entity.Migrations;

namespace FenteDex.UpdateService.Model.Migrations
{
    public partial class AddingS014_S015 : DbMigration
    {
        public override void Up()
        {
            // The group table is created first because the foreign key declared on the timeline
            // table below refers to it.
            CreateTable(
                "dbo.S014_Timeline_Grupo",
                c => new
                    {
                        S014_ID = c.Int(nullable: false, identity: true),
                        S014_Nome = c.String(nullable: false, maxLength: 100),
                    })
                .PrimaryKey(t => t.S014_ID);
            
            // With cascadeDelete, deleting a group row also deletes every timeline row pointing at
            // it; the index on S014_Grupo_ID backs that foreign key, and
            // S015_Data_Ultima_Atualizacao is the only nullable column.
            CreateTable(
                "dbo.S015_Timeline",
                c => new
                    {
                        S015_ID = c.Int(nullable: false, identity: true),
                        S014_Grupo_ID = c.Int(nullable: false),
                        S015_Status = c.String(nullable: false),
                        S015_Data = c.DateTime(nullable: false),
                        S015_Data_Ultima_Atualizacao = c.DateTime(),
                        S015_Nome = c.String(nullable: false, maxLength: 60),
                        S015_Atividade = c.String(nullable: false, maxLength: 60),
                    })
                .PrimaryKey(t => t.S015_ID)
                .ForeignKey("dbo.S014_Timeline_Grupo", t => t.S014_Grupo_ID, cascadeDelete: true)
                .Index(t => t.S014_Grupo_ID);
            
        }
        
        public override void Down()
        {
            // Steps run in reverse of Up: the foreign key and index go first, then the timeline
            // table, and the group table last since it is referenced.
            DropForeignKey("dbo.S015_Timeline", "S014_Grupo_ID", "dbo.S014_Timeline_Grupo");
            DropIndex("dbo.S015_Timeline", new[] { "S014_Grupo_ID" });
            DropTable("dbo.S015_Timeline");
            DropTable("dbo.S014_Timeline_Grupo");
        }
    }
}
