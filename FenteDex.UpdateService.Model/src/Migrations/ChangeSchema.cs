/*
 * Moves seven tables from the upd schema into dbo, and Down moves the same seven back into upd.
 * Each MoveTable call names a table by the schema it is in before that step. So Up uses
 * upd-prefixed names and Down uses dbo-prefixed names.
 */
namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ChangeSchema : DbMigration
    {
        public override void Up()
        {
            // The table name keeps its own name and changes only its schema.
            MoveTable(name: "upd.S004_Releases", newSchema: "dbo");
            MoveTable(name: "upd.S005_Releases_Anexos", newSchema: "dbo");
            MoveTable(name: "upd.S010_ReleasesChuncks", newSchema: "dbo");
            MoveTable(name: "upd.S006_Releases_Excecoes", newSchema: "dbo");
            MoveTable(name: "upd.S007_AlteracoesCredenciais", newSchema: "dbo");
            MoveTable(name: "upd.S008_Clientes_ServidorInfo", newSchema: "dbo");
            MoveTable(name: "upd.S009_Clientes_EstacoesInfo", newSchema: "dbo");
        }
        
        /// <summary>
        /// Reverses Up table by table, in the opposite order, so a rollback returns every table to
        /// upd.
        /// </summary>
        public override void Down()
        {
            MoveTable(name: "dbo.S009_Clientes_EstacoesInfo", newSchema: "upd");
            MoveTable(name: "dbo.S008_Clientes_ServidorInfo", newSchema: "upd");
            MoveTable(name: "dbo.S007_AlteracoesCredenciais", newSchema: "upd");
            MoveTable(name: "dbo.S006_Releases_Excecoes", newSchema: "upd");
            MoveTable(name: "dbo.S010_ReleasesChuncks", newSchema: "upd");
            MoveTable(name: "dbo.S005_Releases_Anexos", newSchema: "upd");
            MoveTable(name: "dbo.S004_Releases", newSchema: "upd");
        }
    }
}
