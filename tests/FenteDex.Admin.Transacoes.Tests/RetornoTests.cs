/*
 * Seeds a company with certificate and NFSe settings, a Banco do Brasil account and two titles. It
 * writes a return file with one T and one U segment per title into the registros folder, then runs
 * WConfirmacaoDeRegistroDeTitulos_Auto with every title checked. The NFSe gateway is a StubProcess
 * whose address goes into the assembly's settings and into the company row. Afterwards each title
 * must carry the processing date from the file, one R015 link and an e-mail with the NFSe
 * attached, and two slip PDFs must exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Transacoes.ContasAReceber;
using FenteDex.Tests;
using Janus.Windows.GridEX;
using Xunit;

// The wizards read their folders and the gateway from the program's settings, which the tests set: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteDex.Admin.Transacoes.Tests
{
    /// <summary>The registration-return wizard on a database of its own (it reads the first company row).</summary>
    public class RetornoTests : IClassFixture<TechAdminDb>
    {
        [Fact]
        public void Return_wizard_registers_the_titles_with_their_slips_and_NFSe_and_queues_their_notices()
        {
            var pasta = RemessaTests.PastaBoletos();
            // Kept outside the context so the generated ids can still be read after it is
            // disposed.
            var titulos = new T003_Titulos[2];
            using (var gateway = new StubProcess("NfseGateway"))
            {
                // Settings is reached by reflection and its Default instance written in memory, so
                // the wizard reads the gateway's port.
                var settings = (System.Configuration.SettingsBase)typeof(BoletoAdmin).Assembly.GetType("FenteDex.Admin.Transacoes.Properties.Settings")
                    .GetProperty("Default").GetValue(null);
                settings["Url_NFSeGateway"] = $"http://127.0.0.1:{gateway.Port}";
                using (var db = new DBModel_TechAdmin())
                {
                    var cliente = TitulosDbTests.NovoCliente(db, "44.555.666/0001-10");
                    cliente.C003_EMail = "financeiro@posto.example";
                    var software = new C006_SoftwaresComercializados { C006_Descricao = "Sistema - BeltaDex", C006_Versao = "1.0" };
                    // The certificate is read from Empresa.pfx in the test output folder, and the
                    // web service address is the gateway URL set above.
                    db.C014_Empresa.Add(new C014_Empresa
                    {
                        C003_EntidadesDeRelacionamentos = TitulosDbTests.NovoCliente(db, "00.000.000/0001-91"),
                        C014_Certificado = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Empresa.pfx")), C014_CertificadoSenha = "1234",
                        C014_IM = "12345", C014_CNAE = "6203-1/00", C014_ListaServicoNFSe = "01.05", C014_AliquotaISS = 3, C014_SerieNF = "1",
                        C014_CodigoTributacaoMunicipio_ISS = "0105", C014_Usuario_NFSe = "fentedex", C014_Senha_NFSe = "segredo",
                        C014_WS_NFSe = settings["Url_NFSeGateway"].ToString(), C014_Logo = Convert.FromBase64String(TitulosDbTests.LogoBranco)
                    });
                    var conta = Cadastro.ContaBB();
                    conta.C034_Bancos = new C034_Bancos { C034_ID = "001", C034_Descricao = "Banco do Brasil" };
                    var plano = new C012_PlanosDeContas { C012_PC = "300.001.0001", C012_Descricao = "Mensalidades" };
                    // The two titles differ in nosso número, 60 and 61, and in movement day, 19
                    // and 20 November; both fall due on 10 December 2026.
                    for (var i = 0; i < 2; i++)
                        titulos[i] = db.T003_Titulos.Add(new T003_Titulos
                        {
                            C012_PlanosDeContas = plano, C035_ContasBancarias = conta, T003_IsGerarNFSe = true, T003_Tipo = "C",
                            T003_HistoricoDeLancamento = "Mensalidade", T003_ValorDocumento = 200m, T003_NossoNumero = "6" + i,
                            T003_Data_Vencimento = new DateTime(2026, 12, 10), T003_DataVectoBoleto = new DateTime(2026, 12, 10),
                            T003_Data_Competencia = new DateTime(2026, 12, 1), T003_DataHora_Movimento = new DateTime(2026, 11, 19 + i),
                            R014_TitulosXClienteXSoftware = { new R014_TitulosXClienteXSoftware { C003_ID = cliente.C003_ID, R014_IsClientePadrao = true, C006_SoftwaresComercializados = software } }
                        });
                    db.SaveChanges();
                }
                var registros = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.registros, true);
                // A 240-character header starting with 001 comes first. Each title then gets a T
                // segment holding 1234567, zeros and its nosso número, plus its id and due date
                // 10122026, followed by a U segment whose 21112026 is expected back as the
                // processing date.
                File.WriteAllLines(Path.Combine(registros, "registro.ret"), new[] { "001".PadRight(240) }.Concat(titulos.SelectMany(t => new[]
                {
                    TitulosDbTests.Linha('T', (16, "02"), (38, "123456700000000" + t.T003_NossoNumero), (59, t.T003_ID.ToString()), (74, "10122026"), (82, "000000000020000")),
                    TitulosDbTests.Linha('U', (16, "02"), (138, "21112026"))
                })));

                // As the program runs it: the account and the folder pages, the list of the file's titles, all checked, then the progress page.
                using (var wizard = new WConfirmacaoDeRegistroDeTitulos_Auto(null))
                {
                    // Reads the wizard's private fields by name.
                    T Campo<T>(string nome) => (T)typeof(WConfirmacaoDeRegistroDeTitulos_Auto).GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
                    wizard.Show();
                    var assistente = Campo<DevComponents.DotNetBar.Wizard>("wizard1");
                    // Jumping to the file page and going next makes the wizard list the titles
                    // found in the return file; two rows are expected, one per T and U pair.
                    assistente.SelectedPage = Campo<DevComponents.DotNetBar.WizardPage>("wizardPage_Arquivo");
                    assistente.GoNext();
                    var grid = Campo<GridEX>("gridEX_Titulos");
                    Assert.Equal(2, grid.RowCount);
                    grid.CheckAllRecords();
                    // Selecting the progress page is expected to run the processing; the summary
                    // text is passed as the assertion message so a failure shows it.
                    assistente.SelectedPage = Campo<DevComponents.DotNetBar.WizardPage>("wizardPage_Progress");
                    var resumo = Campo<System.Windows.Forms.Label>("labelInfo_Concluir").Text;
                    Assert.True(resumo.Contains("Sucesso = 2"), resumo);
                }
            }

            using (var db = new DBModel_TechAdmin())
                foreach (var id in titulos.Select(t => t.T003_ID))
                {
                    var titulo = db.T003_Titulos.Find(id);
                    // Comes from the U segment's 21112026, read day first.
                    Assert.Equal(new DateTime(2026, 11, 21), titulo.T003_DataProcessamento);
                    Assert.Single(titulo.R015_T003xT017);
                    Assert.NotNull(db.T016_EmailsTitulos.Single(e => e.T003_ID == id).T016_EmailAnexoNFSe);
                }
            // Both slips are searched for recursively under the 5 - BOLETO subfolder of the folder
            // returned by RemessaTests.PastaBoletos.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(pasta, "5 - BOLETO"), "*.pdf", SearchOption.AllDirectories).Length);
        }
    }
}
