/*
 * Replaces two log tables that point at dbo.C003_EntidadesDeRelacionamentos with a new
 * dbo.S016_Sistema_Status table that is linked to both C003 and dbo.C006_SoftwaresComercializados.
 * Up and Down mirror each other. Each removes foreign keys and indexes before dropping their
 * tables, and creates tables before attaching indexes and keys to them. Down rebuilds only the log
 * tables' structure, so rows dropped by Up do not come back.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingS016 : DbMigration
    {
        /// <summary>
        /// Detaches the log tables from C003 first, then adds the new table, and drops the log
        /// tables last.
        /// </summary>
        public override void Up()
        {
            DropForeignKey("dbo.L002_TSBM_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.L003_TSPS_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos");
            DropIndex("dbo.L002_TSBM_Log", new[] { "C003_Id" });
            DropIndex("dbo.L003_TSPS_Log", new[] { "C003_Id" });
            // Both key columns are non-nullable, so every status row must reference an existing
            // software row and an existing entity row; each key column gets its own index.
            CreateTable(
                "dbo.S016_Sistema_Status",
                c => new
                    {
                        S016_ID = c.Int(nullable: false, identity: true),
                        C006_ID = c.Int(nullable: false),
                        C003_ID = c.Int(nullable: false),
                        S003_Identificador = c.String(nullable: false, maxLength: 10),
                        S016_Criador = c.String(maxLength: 10),
                        S016_DataAno = c.String(nullable: false, maxLength: 150),
                        S016_DataHora = c.DateTime(),
                        S016_DataHoraProcessada = c.DateTime(),
                        S016_DataHoraProcessando = c.DateTime(),
                        S016_Descricao = c.String(maxLength: 10),
                        S016_DataEhCorreta = c.String(),
                    })
                .PrimaryKey(t => t.S016_ID)
                .ForeignKey("dbo.C006_SoftwaresComercializados", t => t.C006_ID)
                .ForeignKey("dbo.C003_EntidadesDeRelacionamentos", t => t.C003_ID)
                .Index(t => t.C003_ID)
                .Index(t => t.C006_ID);
            
            // Dropping these tables discards their rows for good; Down recreates them empty.
            DropTable("dbo.L002_TSBM_Log");
            DropTable("dbo.L003_TSPS_Log");
        }
        
        /// <summary>
        /// Undoes Up: it recreates the log tables empty, removes S016 with its keys and indexes,
        /// and only then puts indexes and foreign keys back on the log tables.
        /// </summary>
        public override void Down()
        {
            CreateTable(
                "dbo.L003_TSPS_Log",
                c => new
                    {
                        L003_Id = c.Int(nullable: false, identity: true),
                        C003_Id = c.Int(nullable: false),
                        L003_Descricao = c.String(nullable: false),
                        L003_Data = c.DateTime(nullable: false),
                        L003_Identificador = c.String(nullable: false),
                        L003_DataAno = c.String(nullable: false),
                        L003_DataHora = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.L003_Id);
            
            CreateTable(
                "dbo.L002_TSBM_Log",
                c => new
                    {
                        L002_Id = c.Int(nullable: false, identity: true),
                        C003_Id = c.Int(nullable: false),
                        L002_Descricao = c.String(nullable: false, maxLength: 50, unicode: false),
                        S002_Criador = c.String(nullable: false, maxLength: 50, unicode: false),
                        L002_DataAno = c.String(nullable: false, maxLength: 150, unicode: false),
                        S002_Identificador = c.String(nullable: false, maxLength: 50, unicode: false),
                        S002_Data = c.DateTime(nullable: false),
                        S002_DataHora = c.DateTime(nullable: false),
                        S002_Tipo = c.String(nullable: false, unicode: false),
                        S002_Editado = c.String(unicode: false),
                        S002_Idioma = c.String(unicode: false),
                    })
                .PrimaryKey(t => t.L002_Id);
            
            // S016's keys and indexes are removed before the table itself, in the same order Up
            // used for the log tables.
            DropForeignKey("dbo.S016_Sistema_Status", "C003_ID", "dbo.C003_EntidadesDeRelacionamentos");
            DropForeignKey("dbo.S016_Sistema_Status", "C006_ID", "dbo.C006_SoftwaresComercializados");
            DropIndex("dbo.S016_Sistema_Status", new[] { "C006_ID" });
            DropIndex("dbo.S016_Sistema_Status", new[] { "C003_ID" });
            DropTable("dbo.S016_Sistema_Status");
            CreateIndex("dbo.L003_TSPS_Log", "C003_Id");
            CreateIndex("dbo.L002_TSBM_Log", "C003_Id");
            // Adding this key requires every C003_Id in the log table to exist in C003.C003_ID;
            // this always holds here because the table was just recreated empty.
            AddForeignKey("dbo.L003_TSPS_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos", "C003_ID");
            AddForeignKey("dbo.L002_TSBM_Log", "C003_Id", "dbo.C003_EntidadesDeRelacionamentos", "C003_ID");
        }
    }
}
