/*
 * Defines an Entity Framework code-first migration that creates, and can remove, three tables in
 * the upd schema: releases, the attachments of each release, and the stored chunks of each
 * attachment. Up creates parents before children so every foreign key targets a table that already
 * exists. Down undoes this in reverse: foreign keys and indexes first, then tables from child to
 * parent.
 */
namespace FenteDex.Update.Client.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        public override void Up()
        {
            // Each release row is keyed by a Guid alone; the version text is limited to 15
            // non-Unicode characters.
            CreateTable(
                "upd.S001_Releases",
                c => new
                    {
                        S001_Id = c.Guid(nullable: false),
                        S001_ProductId = c.Guid(nullable: false),
                        C006_Id = c.Int(nullable: false),
                        S001_Version = c.String(nullable: false, maxLength: 15, unicode: false),
                        S001_Build = c.Int(nullable: false),
                        S001_DeliveryDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.S001_Id);
            
            // The composite key of release Guid plus an int lets the same S002_Id number repeat
            // under different releases; deleting a release cascades to its attachments.
            CreateTable(
                "upd.S002_Releases_Attachments",
                c => new
                    {
                        S001_Id = c.Guid(nullable: false),
                        S002_Id = c.Int(nullable: false),
                        S002_Ziped = c.Boolean(nullable: false),
                        S002_IsExecutable = c.Boolean(nullable: false),
                        S002_Name = c.String(nullable: false, maxLength: 100, unicode: false),
                        S002_Attachment = c.Binary(),
                        S002_AttachmentMD5 = c.String(nullable: false, maxLength: 80, unicode: false),
                        S002_CommandLine = c.String(unicode: false),
                        S002_Size = c.Long(nullable: false),
                    })
                .PrimaryKey(t => new { t.S001_Id, t.S002_Id })
                .ForeignKey("upd.S001_Releases", t => t.S001_Id, cascadeDelete: true)
                .Index(t => t.S001_Id);
            
            // Chunks point at their attachment through the two S002_ReleasesAttachment columns,
            // not through S002_Id; S003_Id is an identity, and deleting an attachment cascades to
            // its chunks.
            CreateTable(
                "upd.S003_ReleaseChuncks",
                c => new
                    {
                        S002_Id = c.Int(nullable: false),
                        S003_Id = c.Int(nullable: false, identity: true),
                        S003_Posicao = c.Long(nullable: false),
                        S003_Dados = c.Binary(),
                        S002_ReleasesAttachment_S001_Id = c.Guid(nullable: false),
                        S002_ReleasesAttachment_S002_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.S002_Id, t.S003_Id })
                .ForeignKey("upd.S002_Releases_Attachments", t => new { t.S002_ReleasesAttachment_S001_Id, t.S002_ReleasesAttachment_S002_Id }, cascadeDelete: true)
                .Index(t => new { t.S002_ReleasesAttachment_S001_Id, t.S002_ReleasesAttachment_S002_Id });
            
        }
        
        public override void Down()
        {
            // Constraints are removed before any table so that no foreign key still points at a
            // table when it is dropped.
            DropForeignKey("upd.S002_Releases_Attachments", "S001_Id", "upd.S001_Releases");
            DropForeignKey("upd.S003_ReleaseChuncks", new[] { "S002_ReleasesAttachment_S001_Id", "S002_ReleasesAttachment_S002_Id" }, "upd.S002_Releases_Attachments");
            DropIndex("upd.S003_ReleaseChuncks", new[] { "S002_ReleasesAttachment_S001_Id", "S002_ReleasesAttachment_S002_Id" });
            DropIndex("upd.S002_Releases_Attachments", new[] { "S001_Id" });
            // Tables drop from child to parent, the reverse of Up.
            DropTable("upd.S003_ReleaseChuncks");
            DropTable("upd.S002_Releases_Attachments");
            DropTable("upd.S001_Releases");
        }
    }
}
