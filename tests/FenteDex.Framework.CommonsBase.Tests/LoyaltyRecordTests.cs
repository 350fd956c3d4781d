using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    /// <summary>The loyalty record that the DFe service builds for an invoice (GetProxyFidelidade).</summary>
    [Collection("StationDatabase")]
    public class LoyaltyRecordTests
    {
        private readonly StationDatabase _database;

        public LoyaltyRecordTests(StationDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// This subclass gives the test a way to call GetProxyFidelidade from outside the
        /// controller.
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
                context.Funcionários.Add(new Funcionarios { Codigo = "000001", Nome = "Frentista", Synch_ID = Guid.NewGuid() });
                // Two fuelings of the same fuel at the same price, invoiced together.
                foreach (var (idVenda, litres) in new[] { (9001, 10.0), (9002, 20.0) })
                    context.Movimentacoes_em_Vendas.Add(new Movimentacoes_em_Vendas
                    {
                        IdVenda = idVenda, IDProduto = "1", Codigo_Produto = "1", Descricao = "GASOLINA", Unidade = "L", Valor_Unitario = 5.899,
                        Qtde = litres, Valor_Venda = litres * 5.899, Funcionario = "000001", Data_Movimento = DateTime.Today,
                        Data_ECF = DateTime.Today, IAT = "A", IPPT = "T"
                    });
                context.SaveChanges();

                // GetProxyFidelidade writes the record back onto this movement as JsonFidelidade,
                // which is read after the call.
                var movimento = new NotasFiscais_Movimentos { ChaveAutenticacaoFidelizacao = "1;VOUCHER" };
                movimento.NotasFiscais_Itens.Add(new NotasFiscais_Itens { Codigo_Venda = 9001 });
                movimento.NotasFiscais_Itens.Add(new NotasFiscais_Itens { Codigo_Venda = 9002 });
                new DfeController().LoyaltyRecord(context, new T008_Nfe_Solicitacoes { T008_IDNF = 55, NotasFiscais_Movimentos = movimento });

                var record = Json.Deserializejson<Proxy_Fidelidade>(movimento.JsonFidelidade);
                // No client is registered for these sales, so the record carries a client with no
                // name.
                Assert.Null(record.Cliente.Nome);
                // Both sales are of product "1" at the same price, so they merge into one item: 10
                // + 20 = 30 litres at 5.899. Single fails if they were listed apart.
                Assert.Equal(("1", 5.899f, 30f), record.Itens.Select(i => (i.Codigo, i.ValorUnitario, i.Qtde)).Single());
            }
        }
    }
}
