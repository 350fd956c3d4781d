/*
 * Seeds one billing record with a client and a technician into the class's fixture database.
 * FaturamentoDePrestacaoDeServico then writes it as a PDF to a temporary file, and the test
 * searches that file's text for the record's fields and its id.
 */
using System;
using System.IO;
using System.Text;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes.Tests
{
    /// <summary>
    /// The service billing report (002) read from the admin database on the stand-in SQL Server and
    /// exported to PDF through the report stand-in.
    /// </summary>
    public class FaturamentoTests : IClassFixture<TechAdminDb>
    {
        /// <summary>
        /// Builds an unsaved entity in group 1: a client gets a CNPJ and is not an employee, while
        /// a technician gets no CNPJ and is flagged as an employee.
        /// </summary>
        static C003_EntidadesDeRelacionamentos Entity(string name, bool client) => new C003_EntidadesDeRelacionamentos
        {
            C003_Nome = name, C003_DataCadastro = DateTime.Today, C003_IsCliente = client, C003_IsFuncionario = !client, C004_ID = 1,
            C003_CNPJ_CPF = client ? "11.111.111/0001-11" : null
        };

        [Fact]
        public void A_billing_record_is_exported_as_a_pdf_with_its_client_and_technician()
        {
            int id;
            using (var db = new DBModel_TechAdmin())
            {
                // Group 1 is added in the same context because both entities point at C004_ID 1.
                db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_ID = 1, C004_Descricao = "Clientes" });
                var billing = new T018_Faturamento
                {
                    C003_EntidadesDeRelacionamentos_Cliente = Entity("Posto Estrela", true),
                    C003_EntidadesDeRelacionamentos_Funcionario = Entity("Carlos Tecnico", false),
                    T018_DataMovimento = new DateTime(2021, 3, 10), T018_DataVisita = new DateTime(2021, 3, 9),
                    T018_NumeroOS = "OS-4711", T018_ValorTotal = 150m
                };
                db.T018_Faturamento.Add(billing);
                db.SaveChanges();
                // The key is read after SaveChanges, which fills it in, and is then passed to the
                // report as the record to export.
                id = billing.T018_ID;
            }

            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                new FaturamentoDePrestacaoDeServico().ReportGeneratePDF(id, file);

                // Code page 1252 maps each byte to one character, so the text stored in the PDF
                // can be searched as a string.
                var pdf = Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(file));
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("Posto Estrela", pdf);
                Assert.Contains("11.111.111/0001-11", pdf);
                Assert.Contains("Carlos Tecnico", pdf);
                Assert.Contains("OS-4711", pdf);
                Assert.Contains("id: " + id, pdf);
            }
            finally
            {
                // Runs in finally so the temporary PDF is removed even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
