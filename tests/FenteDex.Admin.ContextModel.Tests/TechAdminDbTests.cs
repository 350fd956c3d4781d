/*
 * Checks the admin EF model against the database of the TechAdminDb fixture. The schema script on
 * disk must contain each statement the model itself would generate, and entities written through
 * DbFenteDex's static Save and Delete must be found, or be gone, when read through a fresh
 * DBModel_TechAdmin. Each test opens short-lived contexts, so what is asserted comes from the
 * database and not from a context's cache.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.ContextModel.Tests
{
    /// <summary>
    /// xUnit builds one TechAdminDb for all tests of this class, so rows one test writes stay
    /// visible to the others.
    /// </summary>
    public class TechAdminDbTests : IClassFixture<TechAdminDb>
    {
        /// <summary>The schema script is the model's (ObjectContext.CreateDatabaseScript) with the report view it maps.</summary>
        [Fact]
        public void The_schema_script_creates_the_tables_of_the_model()
        {
            var script = File.ReadAllText(TechAdminDb.ScriptPath);
            // Line ends are normalised to "\n" before splitting on ";\n", so a statement spanning
            // several lines only matches if the script file itself uses "\n" endings.
            using (var db = new DBModel_TechAdmin())
                foreach (var statement in ((IObjectContextAdapter)db).ObjectContext.CreateDatabaseScript().Replace("\r\n", "\n").Split(new[] { ";\n" }, StringSplitOptions.None))
                    if (!statement.Contains("[vw_rpt_ClientesSoftwaresUtilizados]"))
                        Assert.Contains(statement, script);
        }

        [Fact]
        public void A_client_saved_through_DbFenteDex_is_read_back_with_its_group()
        {
            using (var db = new DBModel_TechAdmin())
            {
                db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_ID = 1, C004_Descricao = "Clientes" });
                db.SaveChanges();
            }

            // Runs with no context of the test's own, so the read below must come from the
            // database.
            DbFenteDex.Save(new C003_EntidadesDeRelacionamentos
            {
                C003_Nome = "Posto Teste", C003_CNPJ_CPF = "11.111.111/0001-11", C003_DataCadastro = new DateTime(2021, 10, 1),
                C003_IsCliente = true, C004_ID = 1
            });

            using (var db = new DBModel_TechAdmin())
            {
                // Include loads the group in the same query, so its description can be asserted
                // after the context's lookup.
                var client = db.C003_EntidadesDeRelacionamentos.Include(c => c.C004_GruposDeRelacionamento)
                    .Single(c => c.C003_CNPJ_CPF == "11.111.111/0001-11");
                Assert.True(client.C003_IsCliente);
                Assert.Null(client.C015_ID);
                Assert.Equal("Clientes", client.C004_GruposDeRelacionamento.C004_Descricao);
            }
        }

        [Fact]
        public void A_unit_saved_on_another_context_is_deleted_through_DbFenteDex()
        {
            var unit = new C018_UnidadeMedida { C018_Unidade = "KG", C018_Descricao = "Quilograma" };
            using (var db = new DBModel_TechAdmin())
            {
                db.C018_UnidadeMedida.Add(unit);
                db.SaveChanges();
            }

            // The entity's context has been disposed, so Delete receives an object no context
            // tracks. The final check relies on SaveChanges having filled C018_ID.
            DbFenteDex.Delete(unit);

            using (var db = new DBModel_TechAdmin())
                Assert.False(db.C018_UnidadeMedida.Any(u => u.C018_ID == unit.C018_ID));
        }
    }
}
