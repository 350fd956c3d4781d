using System.Reflection;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class AutorizacaoTests
    {
        private readonly Station _station;

        public AutorizacaoTests(Station station) => _station = station;

        /// <summary>
        /// A sale of one item invoiced on an NF-e and queued for authorization (T008 type 0): the
        /// Manager picks the request up, builds and signs the document, the SEFAZ authorizes it,
        /// the protocol is kept in T009 while the request leaves the queue, and its DANFE (PDF) is
        /// queued for printing (type 99).
        /// </summary>
        [Fact]
        public void Manager_AuthorizesAQueuedNFe_AndStoresTheProtocol()
        {
            const int idNf = 501;
            SeedNFe(idNf, danfe: true);

            var impressao = RunManagerUntil(context => context.T008_Nfe_Solicitacoes.AsNoTracking().FirstOrDefault(t => t.T008_IDNF == idNf && t.T008_Tipo == 99), idNf);

            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(impressao.T008_Danfe, 0, 4));
            T009_Nfe_Retornos t009;
            using (var context = new ContextModel(new BaseController().ConnectionString))
                t009 = context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf);
            Assert.True(_station.Sefaz.Autorizadas.TryGetValue(t009.T009_ChaveAcesso, out var autorizada));
            Assert.Equal(autorizada.nProt, t009.T009_Protocolo);
            using (var context = new ContextModel(new BaseController().ConnectionString))
                Assert.False(context.T008_Nfe_Solicitacoes.Any(t => t.T008_IDNF == idNf && t.T008_Tipo == 0));
        }

        /// <summary>
        /// An NFC-e (model 65) with the station's CSC (S084) queued for authorization: the Manager
        /// builds it with its QR-code content and the SEFAZ authorizes it. (Storing it draws the QR
        /// image, QRCode.cs with System.Drawing: a host limit here.)
        /// </summary>
        [Fact]
        public void Manager_SendsAQueuedNFCe_AndTheSefazAuthorizesIt()
        {
            const int idNf = 505;
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.S084_SysCfg.Add(new S084_SysCfg { S084_Owner = "DFe", S084_Resource = "IdCSC", S084_Value = "000001" });
                context.S084_SysCfg.Add(new S084_SysCfg { S084_Owner = "DFe", S084_Resource = "CodigoCSC", S084_Value = "0123456789ABCDEF0123456789ABCDEF0123" });
                context.SaveChanges();
            }
            SeedNFe(idNf, modelo: "65");

            var chave = RunManagerUntil(context => _station.Sefaz.Autorizadas.Keys.ToArray().FirstOrDefault(k => k.Substring(20, 2) == "65"), idNf, false);

            Assert.NotNull(chave);
            Assert.Contains("qrCode", _station.Sefaz.Autorizadas[chave].xml);
        }

        /// <summary>
        /// An NF-e to a customer with an IE, in a state whose registry is queried (C005): before
        /// sending it the Manager asks the SEFAZ registry (consCad) for the customer's IE.
        /// </summary>
        [Fact]
        public void Manager_QueriesTheRegistryByTheCustomersIE_BeforeSendingTheNFe()
        {
            const int idNf = 507;
            SeedNFe(idNf);
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.C005_UF.Single(u => u.C005_Sigla == "PR").C005_IsConsultaCadastroSefaz = true;
                context.NotasFiscais_Movimentos.Include(m => m.NotasFiscais_Clientes).Single(m => m.Codigo == idNf).NotasFiscais_Clientes.IE = "123.45678-50";
                context.SaveChanges();
            }
            try
            {
                Assert.NotNull(RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf));
                Assert.Contains(_station.Sefaz.ConsultasCadastro.ToArray(), consulta => consulta.Elements().Any(e => e.Name.LocalName == "IE" && e.Value == "1234567850"));
            }
            finally
            {
                using var context = new ContextModel(new BaseController().ConnectionString);
                context.C005_UF.Single(u => u.C005_Sigla == "PR").C005_IsConsultaCadastroSefaz = false;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// A CT-e OS (model 67, picked up by the Manager, which has no handler for it) queued after
        /// an NF-e: the Manager marks the CT-e OS with an error and goes on to authorize the NF-e.
        /// </summary>
        [Fact]
        public void Manager_MarksARequestItCannotHandle_AndAuthorizesTheNextOne()
        {
            const int idNf = 508, idCteOs = 509;
            SeedNFe(idNf);
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = "67", Descrição = "CT-e OS", Modelo = "67", Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 0, TipoPrazoCancelamento = "H", PrazoCancelamento = 24 });
                context.NotasFiscais_Movimentos.Add(new NotasFiscais_Movimentos { Codigo = idCteOs, Codigo_Modelo = "67", Numero_Nota_Fiscal = idCteOs, DataHora_Movimento = DateTime.Now, CodigoAleatorio = "45678901", Finalidade = 1, IsEmissaoPropria = true });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idCteOs, T008_Tipo = 0, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now.AddMinutes(1), T008_Modelo = "67" });
                context.SaveChanges();
            }

            Assert.NotNull(RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf));
            using (var context = new ContextModel(new BaseController().ConnectionString))
                Assert.NotEmpty(context.T008_Nfe_Solicitacoes.Single(t => t.T008_IDNF == idCteOs).T008_MensagemErro);
        }

        /// <summary>An NF-e of one item (2 x 25.00, ICMS 18%) to a customer, queued for authorization by CAIXA01.</summary>
        internal static void SeedNFe(int idNf, string cnpjCliente = "11.444.777/0001-61", bool danfe = false, string modelo = "55")
        {
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                if (!context.Modelo_Notas_Fiscais.Any(m => m.Codigo == modelo))
                    context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = modelo, Descrição = "NF-e", Modelo = modelo, Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 1, TipoPrazoCancelamento = "H", PrazoCancelamento = 24 });
                if (!context.C003_UnidadesDeMedida.Any()) context.C003_UnidadesDeMedida.Add(new C003_UnidadesDeMedida { C003_Unidade = "UN", C003_Descricao = "Unidade" });
                if (!context.S010_CFOP.Any(c => c.S010_ID == "5.102")) context.S010_CFOP.Add(new S010_CFOP { S010_ID = "5.102", S010_Descricao = "Venda de mercadoria adquirida de terceiros", S010_Aplicacao = "", S010_Tipo = "S", S010_Origem = "E", S010_IsPodeUtilizar = true, S010_IsVenda = true, S010_IsPermitidoParaNFCe = true });
                if (!context.Produtos.Any()) context.Produtos.Add(new Produtos
                {
                    Codigo = "100", Descrição = "OLEO LUBRIFICANTE 1L", Unidade = "UN", NCM = "27101932", CEST = "0600700", CodigoDeBarra = "SEM GTIN",
                    IAT = "A", IPPT = "T", CST_Entrada = "00", CST_Saida = "00", TipoTributacao_PISCOFINS = "T", PISCOFINS_CST_Entrada = "50",
                    PISCOFINS_CST_Saida = "01", COFINS_CST_Entrada = "50", COFINS_CST_Saida = "01", TipoDeItemParaSPEDFISCAL = "00",
                    BonificacaoBrinde_Tipo = "N", Synch_ID = Guid.NewGuid()
                });
                context.Movimentacoes_em_Vendas.Add(new Movimentacoes_em_Vendas
                {
                    IdVenda = 9000 + idNf, Codigo_Produto = "100", Descricao = "OLEO LUBRIFICANTE 1L", Qtde = 2, Valor_Unitario = 25, Valor_Venda = 50,
                    Unidade = "UN", IAT = "A", IPPT = "T", CST_ICMS = "00", Aliquota = 18, BaseDeCalculo_ICMS = 50, Valor_ICMS = 9, S010_ID = "5.102",
                    CST_PISCOFINS = "01", CST_COFINS = "01", Aliquota_PIS = 1.65, BaseDeCalculo_PIS = 50, ValorPIS = 0.83m,
                    Aliquota_COFINS = 7.6, BaseDeCalculo_COFINS = 50, ValorCOFINS = 3.80m, Valor_Desconto = 0, Valor_Acrescimo = 0,
                    Aliquota_IPI = 0, BC_IPI = 0, Valor_IPI = 0, BaseDeCalculo_ICMS_ST = 0, Valor_ICMS_ST = 0, VL_Frete = 0, VL_Seguro = 0, Data_Movimento = DateTime.Today, Data_ECF = DateTime.Today
                });
                var cliente = new NotasFiscais_Clientes
                {
                    RazaoSocial = "Transportes Exemplo Ltda", CPF_CNPJ = cnpjCliente, IE = "ISENTO", Endereco = "Rua XV de Novembro", Numero = "10",
                    Bairro = "Centro", CEP = "80020310", Municipio = "Curitiba", UF = "PR", Telefone = "4133334444", EMail = "", Complemento = ""
                };
                context.NotasFiscais_Movimentos.Add(new NotasFiscais_Movimentos
                {
                    NotasFiscais_Clientes = cliente,
                    Codigo = idNf, Codigo_Modelo = modelo, Numero_Nota_Fiscal = idNf, DataHora_Movimento = DateTime.Now, S010_ID = "5.102",
                    CodigoAleatorio = "12345678", Finalidade = 1, IsEmissaoPropria = true,
                    ValorTotalDosProdutos = 50, ValorTotalDaNota = 50, ValorBaseDeCalculoDoICMS = 50, ValorDoICMS = 9
                });
                context.NotasFiscais_Itens.Add(new NotasFiscais_Itens { Codigo_NF = idNf, Codigo_Venda = 9000 + idNf });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                {
                    T008_IDNF = idNf, T008_Tipo = 0, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = modelo, T008_IsPrintDANFE = danfe
                });
                context.SaveChanges();
            }

        }

        /// <summary>Runs the service's Manager until the condition holds (at most 60 s), failing with the request's last error if asked.</summary>
        internal static T RunManagerUntil<T>(Func<ContextModel, T> found, int idNf, bool failOnError = true) where T : class
        {
            var manager = new Manager(false);
            manager.StartTask();
            try
            {
                // The Manager retries a request that ended in error, so an error fails the test only if the
                // condition never holds.
                var until = DateTime.Now.AddSeconds(60);
                string erro = null;
                while (DateTime.Now < until)
                {
                    Thread.Sleep(300);
                    using var context = new ContextModel(new BaseController().ConnectionString);
                    var result = found(context);
                    if (result != null) return result;
                    erro = context.T008_Nfe_Solicitacoes.AsNoTracking().Where(t => t.T008_IDNF == idNf).Select(t => t.T008_MensagemErro).FirstOrDefault() ?? erro;
                }
                Assert.True(!failOnError || string.IsNullOrEmpty(erro), erro);
                return null;
            }
            finally
            {
                Stop(manager);
            }
        }

        /// <summary>
        /// Stops the Manager and waits for a tick still running: StopTask only ends the timer, and the next
        /// test's Manager must not work the same queue at the same time.
        /// </summary>
        internal static void Stop(Manager manager)
        {
            if (typeof(Manager).GetField("_timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager) is Timer timer)
                using (var stopped = new ManualResetEvent(false))
                    if (timer.Dispose(stopped)) stopped.WaitOne();
            manager.StopTask();
        }
    }
}
