/*
 * Exercises two loyalty paths against the shared station database. The first is BaseController's
 * GetProxyFidelidade, which turns the sales behind an invoice's items into the JSON stored on the
 * invoice movement. The second is the ClubGas price sync, which posts to a local HTTP listener
 * that answers as the ClubGas server. Both tests call UseSettings first, then open a context
 * through BaseController and write the rows the code under test reads.
 */
using System.Net;
using System.Net.Sockets;
using FenteDex.Framework.CommonsBase.Integracoes.Fidelidade;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    /// <summary>The loyalty record that the DFe service builds for an invoice (GetProxyFidelidade).</summary>
    [Collection("StationDatabase")]
    public class LoyaltyRecordTests
    {
        /// <summary>
        /// Shared with every class in the StationDatabase collection; xUnit runs the tests of one
        /// collection one at a time, which these tests need since they share rows.
        /// </summary>
        private readonly StationDatabase _database;

        public LoyaltyRecordTests(StationDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// Derives from BaseController only so that GetProxyFidelidade can be called from the test.
        /// </summary>
        private sealed class DfeController : BaseController
        {
            public void LoyaltyRecord(ContextModel context, T008_Nfe_Solicitacoes t008) => GetProxyFidelidade(context, t008);
        }

        [Fact]
        public void LoyaltyRecord_OfASaleToNoRegisteredClient_ListsTheProductOnceAtItsUnitPrice()
        {
            _database.UseSettings();
            using (var context = new BaseController().GetContextModel())
            {
                context.C003_UnidadesDeMedida.Add(new C003_UnidadesDeMedida { C003_Unidade = "L", C003_Descricao = "Litro" });
                // The employee code '000001' is the one each sale below names in Funcionario.
                context.Funcionários.Add(new Funcionarios { Codigo = "000001", Nome = "Frentista", Synch_ID = Guid.NewGuid() });
                // Two fuelings of the same fuel at the same price, invoiced together.
                foreach (var (idVenda, litres) in new[] { (9001, 10.0), (9002, 20.0) })
                    context.Movimentacoes_em_Vendas.Add(new Movimentacoes_em_Vendas
                    {
                        IdVenda = idVenda, IDProduto = "1", Codigo_Produto = "1", Descricao = "GASOLINA", Unidade = "L", Valor_Unitario = 5.899,
                        Qtde = litres, Valor_Venda = litres * 5.899, Funcionario = "000001", Data_Movimento = DateTime.Today,
                        Data_ECF = DateTime.Today, IAT = "A", IPPT = "T"
                    });
                // Saved before the invoice is built, so GetProxyFidelidade can find sales 9001 and
                // 9002 by their IdVenda.
                context.SaveChanges();

                // The invoice movement exists only in memory; GetProxyFidelidade writes its result
                // into JsonFidelidade on this object.
                var movimento = new NotasFiscais_Movimentos { ChaveAutenticacaoFidelizacao = "1;VOUCHER" };
                // Each item points at one of the saved sales through Codigo_Venda.
                movimento.NotasFiscais_Itens.Add(new NotasFiscais_Itens { Codigo_Venda = 9001 });
                movimento.NotasFiscais_Itens.Add(new NotasFiscais_Itens { Codigo_Venda = 9002 });
                new DfeController().LoyaltyRecord(context, new T008_Nfe_Solicitacoes { T008_IDNF = 55, NotasFiscais_Movimentos = movimento });

                var record = Json.Deserializejson<Proxy_Fidelidade>(movimento.JsonFidelidade);
                // No customer was set on the movement, so the record's customer has no name.
                Assert.Null(record.Cliente.Nome);
                // The two fuelings share code and price, so they merge into one item: quantity 10
                // + 20 = 30 at 5.899, compared as floats.
                Assert.Equal(("1", 5.899f, 30f), record.Itens.Select(i => (i.Codigo, i.ValorUnitario, i.Qtde)).Single());
            }
        }

        [Fact]
        public void ClubGasPriceSync_ReturnsTheCodesOfTheProductsItSent()
        {
            _database.UseSettings();
            // Called with the CNPJ that the customer inserted below carries as its CGC.
            new BaseController().GetSysConfig<string>("ClubGas_Cnpj", "11222333000181", BaseController.enum_SysConfig.DFe, "11222333000181");
            using var context = new BaseController().GetContextModel();
            // Raw SQL fills every column these tables require: fuel product 77 (ETANOL at 4.199),
            // its tank, customer 000077, and a custom value of -0.1 for that customer on product
            // 77. Only the new Synch_ID GUIDs are interpolated.
            context.Database.ExecuteSqlRaw($@"INSERT INTO [Produtos] ([Código], [Descrição], Valor_Venda, Arquivo_Morto, IDANP, IsSomenteDeUsoInterno, IAT, IPPT, CST_Entrada, CST_Saida,
                 TipoTributacao_PISCOFINS, OrigemDaCompra, MargemDeLucro, IsCombustivel, PISCOFINS_CST_Entrada, PISCOFINS_CST_Saida, TipoDeItemParaSPEDFISCAL, ValorDePauta,
                 TaxaDoICMSDePauta, NCM, BonificacaoBrinde_Tipo, BonificacaoBrinde_Qtde, BonificacaoBrinde_Pontos, BonificacaoBrinde_IsPermitir, AL_IBS, AL_CBS, AL_IS,
                 COFINS_CST_Entrada, COFINS_CST_Saida, CodigoDeBarra, BalancaCB_CasasDecimais, IsBalancaCB_Qtde, IsBalancaCB_Valor, IsPermitirAlterarPVEmEntradaNF, CEST,
                 Codigo_PlacarEletronico, IsOcultarLMC, IsForcaVendaCodigoBarra, IsConverterParaUnidadeTributavelVendaPorDFe, Synch_ID)
              VALUES ('77', 'ETANOL', 4.199, 0, '810101001', 0, 'A', 'T', '60', '60', '1', 0, 0, 1, '04', '04', '00', 0, 0, '22071000', '', 0, 0, 0, 0, 0, 0, '04', '04',
                      '', 0, 0, 0, 0, '', 1, 0, 0, 0, '{Guid.NewGuid()}');
              INSERT INTO [Tanques] ([Código], IDCombustivel, Desativado, Qtde_Vendida, OrigemDaCompra, MargemDeLucro, Synch_ID) VALUES ('77', '77', 0, 0, 0, 0, '{Guid.NewGuid()}');
              INSERT INTO [Clientes] ([Código], Numero, IsValorPersonalizadoSetaBico, CPF, CGC) VALUES ('000077', '1', 0, '', '11222333000181');
              INSERT INTO [Clientes - Valores Personalizados] (Cliente, Produto, TipoFP, TipoValor, Valor) VALUES ('000077', '77', '*', 2, -0.1)");
            // The ClubGas server answers true to the price list.
            var free = new TcpListener(IPAddress.Loopback, 0);
            // Binding to port 0 lets the system pick a free port; the listener is then stopped so
            // HttpListener can take the same port.
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            // Serves exactly one request, writes 'true' as the body, and returns the requested
            // path for the assertion.
            var answered = Task.Run(() =>
            {
                var call = server.GetContext();
                using (var writer = new StreamWriter(call.Response.OutputStream))
                    writer.Write("true");
                return call.Request.Url.AbsolutePath;
            });
            // SrvTS is static; it is emptied so the local listener is the only server URL the sync
            // can use.
            BaseController.SrvTS.Clear();
            BaseController.SrvTS.Add(new Proxy_WsUrl { Url = $"http://127.0.0.1:{port}" });

            // Runs for the DFe service and returns the codes of the products whose prices were
            // sent.
            var ids = new IFidelidade_ClubGas(enum_ServiceOrApp.Service_DFe).SincronizaDados(context);

            // Result blocks until the listener has answered, and the call must have hit
            // /updateprecos.
            Assert.Equal("/updateprecos", answered.Result);
            Assert.Equal(new[] { "77" }, ids);
        }
    }
}
