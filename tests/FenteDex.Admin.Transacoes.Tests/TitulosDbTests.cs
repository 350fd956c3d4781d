/*
 * Exercises the receivables jobs against a database shared through an xUnit class fixture: monthly
 * title generation driven through a wizard's private members, settlement of titles from a bank
 * return file, issuing and cancelling an NFS-e through a local gateway process, a batch of NFS-e,
 * and schema rejection of an incomplete RPS. NovoCliente and Linha are shared helpers that seed a
 * client with its address and build fixed-width return lines. Most tests seed data in one context,
 * run the job in a fresh one and read results in a third, so assertions see saved rows rather than
 * entities cached by an earlier context. xUnit hands every test in this class the same TechAdminDb
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Transacoes.ContasAReceber;
using FenteDex.Tests;
using Janus.Windows.GridEX;
using Xunit;

namespace FenteDex.Admin.Transacoes.Tests
{
    /// <summary>The receivables jobs that read and write the admin database (on the stand-in SQL Server).</summary>
    public class TitulosDbTests : IClassFixture<TechAdminDb>
    {
        /// <summary>
        /// Every reflection lookup below uses these flags, because the wizard's controls, methods
        /// and selection property are private instance members.
        /// </summary>
        const BindingFlags Privado = BindingFlags.Instance | BindingFlags.NonPublic;
        // A white 1x1 PNG as the company logo.
        internal const string LogoBranco = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";

        /// <summary>
        /// A client with its address. The address row is written in SQL: EF6 binds its geography column
        /// only with Microsoft.SqlServer.Types, which does not run here.
        /// </summary>
        internal static C003_EntidadesDeRelacionamentos NovoCliente(DBModel_TechAdmin db, string cnpj)
        {
            // The group and the state are added only when their tables are empty, so a later call
            // on the same database reuses the first call's rows instead of adding duplicates.
            if (!db.C004_GruposDeRelacionamento.Any())
                db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_ID = 1, C004_Descricao = "Clientes" });
            if (!db.S001_UnidadesFederativas.Any())
                db.S001_UnidadesFederativas.Add(new S001_UnidadesFederativas { S001_Sigla = "GO", S001_Nome = "Goiás" });
            var c003 = Cadastro.Entidade(cnpj, "Posto " + cnpj);
            // Single throws unless the built client has exactly one address link.
            var r001 = c003.R001_Enderecos_EntidadesDeRelacimentos.Single();
            var c002 = r001.C002_Enderecos;
            // The municipality is saved first so that its generated C001_ID exists before the
            // hand-written insert below refers to it.
            db.C001_Municipios.Add(c002.C001_Municipios);
            db.SaveChanges();
            // Clearing the navigation keeps EF from trying to insert the address when the client
            // is saved; the foreign key set next is what links the row.
            r001.C002_Enderecos = null;
            // The five values bind by position to @p0 through @p4; SCOPE_IDENTITY returns the id
            // made by this batch's own insert, and the CAST gives SqlQuery<int> an int to read.
            r001.C002_ID = db.Database.SqlQuery<int>(
                "INSERT INTO C002_Enderecos (C001_ID, C002_Logradouro, C002_Numero, C002_Bairro, C002_CEP) VALUES (@p0, @p1, @p2, @p3, @p4); " +
                "SELECT CAST(SCOPE_IDENTITY() AS int)",
                c002.C001_Municipios.C001_ID, c002.C002_Logradouro, c002.C002_Numero, c002.C002_Bairro, c002.C002_CEP).Single();
            // The client is added only after its address row exists, so this save writes the
            // client and its address link with C002_ID already filled.
            db.C003_EntidadesDeRelacionamentos.Add(c003);
            db.SaveChanges();
            return c003;
        }

        /// <summary>
        /// Seeds one client with a billing contract, generates titles for a February competence,
        /// and checks that the client is billed once and then drops out of the grid.
        /// </summary>
        [Fact]
        public void Title_generation_bills_each_unbilled_client_once_for_the_month()
        {
            int c003, c006;
            using (var db = new DBModel_TechAdmin())
            {
                c003 = NovoCliente(db, "11.222.333/0001-81").C003_ID;
                db.C012_PlanosDeContas.Add(new C012_PlanosDeContas { C012_PC = "300.001.0001", C012_Descricao = "Clientes" });
                var software = db.C006_SoftwaresComercializados.Add(new C006_SoftwaresComercializados { C006_Descricao = "Sistema - BeltaDex", C006_Versao = "1.0" });
                var indice = db.C007_IndexadoresFinanceiros.Add(new C007_IndexadoresFinanceiros { C007_Descricao = "Mensalidade", C007_Valor = 101m });
                // This save gives the software and the index their ids, which the link and
                // contract rows below set by value.
                db.SaveChanges();
                c006 = software.C006_ID;
                db.R004_EntidadesDeRelacionamentos_SoftwaresComercializados.Add(new R004_EntidadesDeRelacionamentos_SoftwaresComercializados { C003_ID = c003, C006_ID = c006, R004_Build = "1" });
                // The contract bills on day 10 and is included in billing; the assertions below
                // expect a due date on day 10 of the competence month and a value of 101, the
                // index's value.
                db.R006_SobreFinanceiro.Add(new R006_SobreFinanceiro
                {
                    C003_ID = c003, C006_ID = c006, C007_ID = indice.C007_ID, R006_IsIncluirNaCobranca = true,
                    R006_IndexadorQuantidade = 2, R006_IndexadorPercentual = 50, R006_DiaParaCobranca = 10,
                    R006_DataPrimeiraCobranca = new DateTime(2026, 1, 1), R006_DataAssinaturaDoContrato = new DateTime(2025, 12, 1)
                });
                db.SaveChanges();
            }

            using (var wizard = new WGeracaoTitulos(null))
            {
                // The competence control is read twice, once to find its Value property and once
                // as the target of the set; a competence on the 15th gives a due date on the 10th
                // of the same month.
                typeof(WGeracaoTitulos).GetField("clCompetencia", Privado).GetValue(wizard).GetType().GetProperty("Value")
                    .SetValue(typeof(WGeracaoTitulos).GetField("clCompetencia", Privado).GetValue(wizard), new DateTime(2027, 2, 15));
                var grid = (GridEX)typeof(WGeracaoTitulos).GetField("gridEX1", Privado).GetValue(wizard);
                // FillGrid takes no arguments; wrapping it lets the test fill the grid both before
                // and after the titles are saved.
                Action preencher = () => typeof(WGeracaoTitulos).GetMethod("FillGrid", Privado).Invoke(wizard, null);

                preencher();
                Assert.Equal(1, grid.RowCount);
                // Checking every row makes TitulosSelecionados return the listed client.
                grid.CheckAllRecords();
                using (var db = new DBModel_TechAdmin())
                {
                    // The selection is read as a plain IEnumerable so its element type need not be
                    // named; each item goes to SaveT003 with the same context, and one SaveChanges
                    // writes them all.
                    var selecionados = (IEnumerable)typeof(WGeracaoTitulos).GetProperty("TitulosSelecionados", Privado).GetValue(wizard);
                    foreach (var cliente in selecionados)
                        typeof(WGeracaoTitulos).GetMethod("SaveT003", Privado).Invoke(wizard, new[] { db, cliente });
                    db.SaveChanges();
                }

                // The client now has its title for February, so the grid no longer lists it.
                preencher();
                Assert.Equal(0, grid.RowCount);
            }

            using (var db = new DBModel_TechAdmin())
            {
                // Include loads the link rows with the title for the checks below; Single on
                // titles fails if the client got more than one title.
                var titulo = db.T003_Titulos.Include("R014_TitulosXClienteXSoftware").Single(t => t.R014_TitulosXClienteXSoftware.Any(r => r.C003_ID == c003));
                Assert.Equal(101m, titulo.T003_ValorDocumento);
                Assert.Equal(new DateTime(2027, 2, 10), titulo.T003_Data_Vencimento);
                Assert.Equal(new DateTime(2027, 2, 10), titulo.T003_DataVectoBoleto);
                Assert.Equal("300.001.0001", db.C012_PlanosDeContas.Find(titulo.C012_ID).C012_PC);
                var link = titulo.R014_TitulosXClienteXSoftware.Single();
                // C006_ID is nullable on the link, hence .Value; comparing the arrays checks
                // client and software together.
                Assert.Equal(new[] { c003, c006 }, new[] { link.C003_ID, link.C006_ID.Value });
                // R014_Valor is a double, so the same 101 is compared as 101d.
                Assert.Equal(101d, link.R014_Valor);
            }
        }

        /// <summary>A CNAB 240 return line of Banco do Brasil with the given fields at their positions.</summary>
        internal static string Linha(char segmento, params (int pos, string valor)[] campos)
        {
            // The prefix is 8 plus 5 characters, so the segment letter sits at position 14, and
            // the line is padded with spaces to 240.
            var l = ("00100013" + "00001" + segmento).PadRight(240).ToCharArray();
            // Positions are 1-based: (16, "06") writes "06" into characters 16 and 17; CopyTo
            // throws if a value runs past the end of the line.
            foreach (var (pos, valor) in campos) valor.CopyTo(0, l, pos - 1, valor.Length);
            return new string(l);
        }

        [Fact]
        public void Return_file_settles_the_processed_titles_it_reports_paid()
        {
            int c003, pago, registrado;
            using (var db = new DBModel_TechAdmin())
            {
                c003 = NovoCliente(db, "22.333.444/0001-05").C003_ID;
                var c012 = db.C012_PlanosDeContas.Add(new C012_PlanosDeContas { C012_PC = "300.001.0007", C012_Descricao = "Serviços" });
                // Both titles are built alike, with the same value, dates and client, so only
                // their ids, carried at position 59 of the T lines, tell them apart.
                T003_Titulos Titulo() => new T003_Titulos
                {
                    C012_PlanosDeContas = c012, T003_Tipo = "C", T003_HistoricoDeLancamento = "Serviço", T003_ValorDocumento = 150m, T003_DataProcessamento = new DateTime(2026, 11, 21),
                    T003_Data_Vencimento = new DateTime(2026, 12, 10), T003_DataVectoBoleto = new DateTime(2026, 12, 10),
                    T003_Data_Competencia = new DateTime(2026, 12, 10), T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                    R014_TitulosXClienteXSoftware = { new R014_TitulosXClienteXSoftware { C003_ID = c003, R014_IsClientePadrao = true } }
                };
                var a = db.T003_Titulos.Add(Titulo());
                var b = db.T003_Titulos.Add(Titulo());
                db.SaveChanges();
                pago = a.T003_ID;
                registrado = b.T003_ID;
            }
            // The return file goes in a folder named after the boleto folder plus "-ret";
            // CreateDirectory does nothing when it already exists.
            var arquivo = Path.Combine(RemessaTests.PastaBoletos() + "-ret", "retorno.ret");
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            // The first T/U pair reports code 06 for the title to be paid, the second code 02 for
            // the other; the assertions expect 15000 read as 150 and 450 as 4.50, so the last two
            // digits are cents.
            File.WriteAllLines(arquivo, new[]
            {
                "001".PadRight(240),
                Linha('T', (16, "06"), (38, "12345670000000042"), (59, pago.ToString()), (74, "10122026"), (82, "000000000015000")),
                Linha('U', (16, "06"), (18, "000000000000450"), (33, "000000000000000"), (78, "000000000015450"), (138, "12122026"), (146, "13122026")),
                Linha('T', (16, "02"), (38, "12345670000000043"), (59, registrado.ToString()), (74, "10122026"), (82, "000000000015000")),
                Linha('U', (16, "02"), (138, "21112026")),
            });

            // As the automatic settlement wizard does: the account's bank reads the file, code 06 entries are
            // matched to processed unpaid titles by document number and settled in one transaction.
            using (var db = new DBModel_TechAdmin())
            using (var trans = db.Database.BeginTransaction())
            {
                var boletos = new BoletoAdmin().LerArquivoRetorno(Cadastro.ContaBB(), arquivo);
                // Each T/U pair gives one entry, so the four detail lines make two; the header
                // line adds none.
                Assert.Equal(2, boletos.Count);
                foreach (var boleto in boletos.Where(x => x.CodigoMovimentoRetorno == "06"))
                {
                    // The document number is the title id written at position 59, which is why it
                    // parses as an int.
                    var id = int.Parse(boleto.NumeroDocumento);
                    // Single throws if no processed, unpaid title has that id; the code 02 title
                    // is never looked up because of the filter above.
                    var titulo = db.T003_Titulos.Single(x => x.T003_ID == id && x.T003_DataProcessamento != null && x.T003_DataHora_Pagamento == null);
                    using (var baixa = new BaixaDeTitulos_BO())
                        baixa.SalvarBaixa(titulo.Get_ClientePadrao().C003_ID, titulo.T003_ID, "Título baixado automáticamente.",
                            titulo.T003_ValorDocumento, boleto.ValorMulta + boleto.ValorJuros, boleto.ValorDesconto, db, null, false);
                }
                // Without Commit, disposing the transaction rolls the settlement back and the
                // checks below find no payment.
                trans.Commit();
            }

            using (var db = new DBModel_TechAdmin())
            {
                var t = db.T003_Titulos.Find(pago);
                Assert.NotNull(t.T003_DataHora_Pagamento);
                // The tuple checks paid value, addition and discount at once; 4.50 is the fine
                // plus interest the reader took from the U line.
                Assert.Equal((150m, 4.50m, 0m), (t.T003_ValorPagamento, t.T003_ValorAcrescimo, t.T003_ValorDesconto));
                // The code 02 title is left unpaid.
                Assert.Null(db.T003_Titulos.Find(registrado).T003_DataHora_Pagamento);
            }
        }

        /// <summary>
        /// Issues an NFS-e for one processed title through a local gateway process, checks the
        /// numbering, then cancels it and checks both links are marked cancelled.
        /// </summary>
        [Fact]
        public void An_NFSe_is_issued_at_the_gateway_for_a_processed_title_stored_on_it_and_then_cancelled()
        {
            // Called only for its effect; the returned folder is not used in this test.
            RemessaTests.PastaBoletos();
            using (var gateway = new StubProcess("NfseGateway"))
            {
                // The settings class is not public, so it is found by name and its Default
                // instance read from the static property; the value set next is changed in memory
                // only, as nothing here calls Save.
                var settings = (System.Configuration.SettingsBase)typeof(BoletoAdmin).Assembly.GetType("FenteDex.Admin.Transacoes.Properties.Settings")
                    .GetProperty("Default").GetValue(null);
                // The port comes from the gateway process, so the job's setting and the company
                // record below both point at it.
                settings["Url_NFSeGateway"] = $"http://127.0.0.1:{gateway.Port}";
                int t003;
                using (var db = new DBModel_TechAdmin())
                {
                    // The e-mail is set after the client was saved, so the save further down
                    // writes it.
                    var cliente = NovoCliente(db, "33.444.555/0001-00");
                    cliente.C003_EMail = "financeiro@posto.example";
                    // The issuing company is itself a relationship entity with its own CNPJ; its
                    // certificate is read from the test output folder and its last NFS-e number
                    // starts at 41.
                    db.C014_Empresa.Add(new C014_Empresa
                    {
                        C003_EntidadesDeRelacionamentos = NovoCliente(db, "00.000.000/0001-91"),
                        C014_Certificado = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Empresa.pfx")), C014_CertificadoSenha = "1234",
                        C014_IM = "12345", C014_CNAE = "6203-1/00", C014_ListaServicoNFSe = "01.05", C014_AliquotaISS = 3, C014_SerieNF = "1",
                        C014_CodigoTributacaoMunicipio_ISS = "0105", C014_Usuario_NFSe = "fentedex", C014_Senha_NFSe = "segredo", C014_UltimoNumeroNFSe = 41,
                        C014_WS_NFSe = settings["Url_NFSeGateway"].ToString(),
                        C014_Logo = Convert.FromBase64String(LogoBranco)
                    });
                    var titulo = db.T003_Titulos.Add(new T003_Titulos
                    {
                        C012_PlanosDeContas = new C012_PlanosDeContas { C012_PC = "300.001.0001", C012_Descricao = "Mensalidades" },
                        T003_Tipo = "C", T003_HistoricoDeLancamento = "Mensalidade", T003_ValorDocumento = 200m, T003_NossoNumero = "12345670000000050",
                        T003_DataProcessamento = new DateTime(2026, 11, 21), T003_Data_Vencimento = new DateTime(2026, 12, 10),
                        T003_DataVectoBoleto = new DateTime(2026, 12, 10), T003_Data_Competencia = new DateTime(2026, 12, 1), T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                        R014_TitulosXClienteXSoftware = { new R014_TitulosXClienteXSoftware { C003_ID = cliente.C003_ID, R014_IsClientePadrao = true,
                            C006_SoftwaresComercializados = new C006_SoftwaresComercializados { C006_Descricao = "Sistema - BeltaDex", C006_Versao = "1.0" } } }
                    });
                    db.SaveChanges();
                    t003 = titulo.T003_ID;
                }

                // As the registration wizard does for a processed title: the RPS is validated, signed and sent,
                // and the gateway's NFS-e is linked to the title with its DANFSe written beside the bank files.
                using (var db = new DBModel_TechAdmin())
                {
                    // The title and the only company row are passed in; Single then requires
                    // exactly one attachment path, and the file must exist.
                    var anexos = new ContasAReceber.NFSAdmin().GeraAnexosPDF(db.T003_Titulos.Find(t003), db.C014_Empresa.Single());
                    // Saving keeps the NFS-e link and company counter that the call changed on
                    // tracked entities.
                    db.SaveChanges();
                    Assert.True(File.Exists(anexos.Single()));
                }
                using (var db = new DBModel_TechAdmin())
                {
                    var titulo = db.T003_Titulos.Find(t003);
                    var nota = titulo.R015_T003xT017.Single().T017_NotaFiscalServicoEletronica;
                    // The first note is number 1, not cancelled, and the company counter reads 1.
                    Assert.Equal((1, false, 1), (nota.T017_NumeroNF, nota.T017_IsCancelada, db.C014_Empresa.Single().C014_UltimoNumeroNFSe));
                    new ContasAReceber.NFSAdmin().Cancelar(titulo, db.C014_Empresa.Single());
                    db.SaveChanges();
                }
                // After cancelling, the title has two links, both to note number 1 marked
                // cancelled; the pairs are equal, so the OrderBy only fixes a sequence to compare.
                using (var db = new DBModel_TechAdmin())
                    Assert.Equal(new[] { (1, true), (1, true) }, db.T003_Titulos.Find(t003).R015_T003xT017
                        .Select(r => (r.T017_NotaFiscalServicoEletronica.T017_NumeroNF, r.T017_NotaFiscalServicoEletronica.T017_IsCancelada)).OrderBy(n => n.Item2));
            }
        }

        /// <summary>
        /// The company and titles are never saved; the batch runs on in-memory objects and the
        /// checks read them directly.
        /// </summary>
        [Fact]
        public void An_NFSe_batch_gives_each_title_its_own_NFSe_and_DANFSe_and_moves_the_RPS_counter_past_it()
        {
            RemessaTests.PastaBoletos();
            using (var gateway = new StubProcess("NfseGateway"))
            {
                // The counter at 41 makes the lot's RPS 42 and 43.
                var emp = new C014_Empresa
                {
                    C003_EntidadesDeRelacionamentos = Cadastro.Entidade("00.000.000/0001-91", "FenteDex Sistemas", cliente: false),
                    C014_Certificado = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Empresa.pfx")), C014_CertificadoSenha = "1234",
                    C014_IM = "12345", C014_CNAE = "6203-1/00", C014_ListaServicoNFSe = "01.05", C014_AliquotaISS = 3, C014_SerieNF = "1",
                    C014_CodigoTributacaoMunicipio_ISS = "0105", C014_UltimoNumeroNFSe = 41, C014_WS_NFSe = $"http://127.0.0.1:{gateway.Port}"
                };
                // Two titles of 200 and 300 share the same nosso número; each gets its own new
                // client and software objects.
                var titulos = new[] { 200m, 300m }.Select(valor => new T003_Titulos
                {
                    C012_PlanosDeContas = new C012_PlanosDeContas { C012_PC = "300.001.0001", C012_Descricao = "Mensalidades" },
                    T003_ValorDocumento = valor, T003_NossoNumero = "12345670000000050", T003_DataProcessamento = new DateTime(2026, 11, 21),
                    T003_Data_Competencia = new DateTime(2026, 12, 1), T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                    R014_TitulosXClienteXSoftware = { new R014_TitulosXClienteXSoftware { R014_IsClientePadrao = true, C003_EntidadesDeRelacionamentos = Cadastro.Entidade("33.444.555/0001-00", "Posto"),
                        C006_SoftwaresComercializados = new C006_SoftwaresComercializados { C006_Descricao = "Sistema - BeltaDex" } } }
                }).ToList();

                // The lot's RPS 42 and 43 are signed and sent at once (the certificate's expiry notice closed as a user would);
                // each title gets the NFS-e of its own RPS, with its DANFSe.
                // Mono can post the HTTP reply's work to the thread's WinForms context, which the send blocks while it waits for that reply
                // (up to 60 s, then an empty answer); so this thread gets no WinForms context.
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
                // This must happen before the timer below is created, since creating WinForms
                // objects would otherwise install a context again.
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                List<string> anexos;
                // A WinForms timer ticks only while a message loop runs on this thread, such as a
                // modal notice shown during the send.
                using (var aviso = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // ToList copies the open forms first, because closing a form removes it from
                    // OpenForms while it is being enumerated.
                    aviso.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) f.Close(); };
                    aviso.Start();
                    anexos = new ContasAReceber.NFSAdmin().GerarLote(titulos, emp, 7);
                }
                // Notes follow title order: number 1 for the 200 title and 2 for the 300 title.
                Assert.Equal(new[] { 1, 2 }, titulos.Select(t => t.R015_T003xT017.Single().T017_NotaFiscalServicoEletronica.T017_NumeroNF));
                // The counter moved from 41 past both RPS to 43, and each returned DANFSe path
                // exists.
                Assert.Equal((43, 2), (emp.C014_UltimoNumeroNFSe, anexos.Count(File.Exists)));
            }
        }
    
        /// <summary>
        /// Checks that validation rejects an RPS that lacks the provider element.
        /// </summary>
        [Fact]
        public void The_NFSe_schema_refuses_an_RPS_without_its_provider()
        {
            // The RPS carries dates, the service item and the two flags but no provider, in the
            // schema's target namespace.
            const string rps = "<GerarNfseEnvio xmlns=\"http://www.nfse-gateway.example/files/nfse.xsd\"><Rps><InfDeclaracaoPrestacaoServico>" +
                "<Rps><DataEmissao>2026-11-20T00:00:00</DataEmissao></Rps><Competencia>2026-11-20T00:00:00</Competencia>" +
                "<Servico><ItemListaServico>01.05</ItemListaServico></Servico><OptanteSimplesNacional>2</OptanteSimplesNacional>" +
                "<IncentivoFiscal>2</IncentivoFiscal></InfDeclaracaoPrestacaoServico></Rps></GerarNfseEnvio>";
            var schema = FenteDex.Framework.DFe.XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", FenteDex.Framework.DFe.Documento.NFSe);
            // Validation reports the failure by throwing XmlValidationException rather than by
            // returning a result.
            Assert.Throws<FenteDex.Framework.InfraStandard.Commons.XmlValidationException>(() => FenteDex.Framework.InfraStandard.Commons.XmlHandler.Validate(rps, schema));
        }
    }
}
