/*
 * Checks how BaseSoftware issues payment receipts and lists card transactions against the shared
 * station database. UseSettings returns a settings object that each test adjusts before the call.
 * A network print type sends the TEF receipt over TCP to a local listener, while
 * print-by-the-client stores it as a T039 request. Tests that queue a T039 request delete it
 * afterwards, since each of them reads the table with Single.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    [Collection("StationDatabase")]
    public class ReceiptTests
    {
        /// <summary>
        /// Shared through the StationDatabase collection, so these tests run one at a time with the
        /// other classes that use it.
        /// </summary>
        private readonly StationDatabase _database;

        public ReceiptTests(StationDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// A card payment whose customer and merchant copies hold distinct text, so each can be
        /// found in its own section of the output.
        /// </summary>
        private static Proxy_Transacoes Payment() => new Proxy_Transacoes
        {
            ViaCliente = "VISA CREDITO\nAPROVADO",
            ViaEstabelecimento = "NSU 123456",
            DataHoraMov = new DateTime(2024, 5, 10, 8, 0, 0)
        };

        [Fact]
        public async Task TefReceipt_GoesToTheNetworkPrinter_WithBothCopiesEachEndedByACut()
        {
            var settings = _database.UseSettings();
            // Print type 2, with an IP address as the print parameter, sends the receipt to a
            // network printer at that address.
            settings.Config_DigitalWallet_TipoImpressao = 2;
            settings.Config_DigitalWallet_ParametroDeImpressao = "127.0.0.1";
            // The network printer's port is fixed by the program.
            var printer = new TcpListener(IPAddress.Loopback, 9000);
            printer.Start();
            try
            {
                // Reads until the sender closes the connection, so the text is the whole receipt
                // once the task ends.
                var received = Task.Run(() =>
                {
                    using var client = printer.AcceptTcpClient();
                    using var bytes = new MemoryStream();
                    client.GetStream().CopyTo(bytes);
                    return Encoding.ASCII.GetString(bytes.ToArray());
                });

                new BaseSoftware().ComprovantePagamento_Tef(Payment());

                // Waits at most 20 seconds: if the delay finishes first, Assert.Same fails and the
                // test does not hang.
                Assert.Same(received, await Task.WhenAny(received, Task.Delay(TimeSpan.FromSeconds(20))));
                var text = await received;
                // The receipt must open with this control prefix.
                Assert.StartsWith("\u001b@", text);
                Assert.Contains("POSTO TESTE LTDA\n", text);
                var cliente = text.IndexOf("VIA CLIENTE\n", StringComparison.Ordinal);
                var estabelecimento = text.IndexOf("VIA ESTABELECIMENTO\n", StringComparison.Ordinal);
                // Both headers must be present, and the establishment header must come after the
                // customer header.
                Assert.True(cliente >= 0 && estabelecimento > cliente);
                // Each copy's text must fall in its own section: the customer text before the
                // establishment header, the NSU after it.
                Assert.Contains("VISA CREDITO\nAPROVADO\n", text.Substring(cliente, estabelecimento - cliente));
                Assert.Contains("NSU 123456\n", text.Substring(estabelecimento));
                // Splitting on the sequence and subtracting one counts its occurrences: exactly
                // two, one after each copy.
                Assert.Equal(2, text.Split("\u001dVB").Length - 1);
            }
            finally
            {
                // Frees port 9000 even when an assertion fails, so the port can be bound again
                // later.
                printer.Stop();
            }
        }

        [Fact]
        public void TefReceipt_PrintedByTheClient_IsQueuedAsTextInT039()
        {
            var settings = _database.UseSettings();
            // With print-by-the-client set, nothing is printed here; the receipt is stored as a
            // request instead.
            settings.Config_DigitalWallet_IsPrintByTheClient = true;

            new BaseSoftware().ComprovantePagamento_Tef(Payment());

            using var context = new ContextModel(new BaseController().ConnectionString);
            // Single expects exactly one pending request; removing it at the end leaves the table
            // empty for the next test that reads it the same way.
            var request = context.T039_SolicitacoesGerais.Single();
            Assert.Equal((int)enum_ECF_TipoSolicitacao.ImprimirComprovante, request.T039_Tipo);
            Assert.Equal(((int)enum_EscPos_Tipo.ComprovanteTef).ToString(), request.T039_EscPos_Tipo);
            // Line endings are normalized before searching, so the check holds whether the mirror
            // uses \r\n or \n.
            Assert.Contains("VIA CLIENTE\nVISA CREDITO\nAPROVADO\n", request.T039_EscPos_Espelho.Replace("\r\n", "\n"));
            // A {Guilhotina} marker separates the customer copy from the establishment copy in the
            // text mirror.
            Assert.Contains("{Guilhotina}\nVIA ESTABELECIMENTO\nNSU 123456", request.T039_EscPos_Espelho.Replace("\r\n", "\n"));
            context.T039_SolicitacoesGerais.Remove(request);
            context.SaveChanges();
        }

        [Fact]
        public void PixQrCode_WithAKeyButNoParameters_IsQueuedInT039()
        {
            var settings = _database.UseSettings();
            settings.Config_DigitalWallet_IsPrintByTheClient = true;
            var pix = new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, Chave = "posto@example.com", QrCode = "00020126PIXQR", DataHoraMov = new DateTime(2024, 5, 10, 8, 0, 0) };

            // The second argument is left null; the key and QR code alone must be enough to queue
            // the request.
            new BaseSoftware().ComprovanteQrCode_Wallet(pix, null);

            using var context = new ContextModel(new BaseController().ConnectionString);
            var request = context.T039_SolicitacoesGerais.Single();
            // The QR payload is stored as given, in its own column.
            Assert.Equal("00020126PIXQR", request.T039_EscPos_QrCode);
            // With no parameters passed, the mirror has no Dados Bancarios section.
            Assert.DoesNotContain("Dados Bancarios", request.T039_EscPos_Espelho);
            context.T039_SolicitacoesGerais.Remove(request);
            context.SaveChanges();
        }

        /// <summary>
        /// A TEF card (integrator Techtef, acquirer Fiserv) sold today is listed by GetTransacoes
        /// with the receipt stored in T021 for its sale and amount as ViaCliente.
        /// </summary>
        [Fact]
        public void TefMovement_IsListed_WithItsStoredReceipt()
        {
            _database.UseSettings();
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.Bancos.Add(new Bancos { Codigo = "001", Nome = "Banco do Brasil" });
                // The card needs a current account, which in turn names bank 001 added above.
                var cartao = new Cartoes_de_Credito { Descrição = "VISA TEF", Integradora = 1, OperadoraDigital = 1, Contas_Correntes = new Contas_Correntes { Codigo = "01", Banco = "001" } };
                context.Movimentacoes_em_Cartoes_de_Credito.Add(new Movimentacoes_em_Cartoes_de_Credito { Cartoes_de_Credito = cartao, Código_Venda = 4711, Data_Movimento = DateTime.Today, Valor = 12.5m });
                context.SaveChanges();
                // EF Core turns {0}, {1} and {2} into parameters; the row names sale 4711 and
                // carries the amount as the text 12.50.
                context.Database.ExecuteSqlRaw("INSERT INTO T021_DetalheDosMeiosDePagtoUtilizados_Cartao (IDVenda, T021_Valor, T021_Comprovante) VALUES ({0}, {1}, {2})", 4711, "12.50", "VISA CREDITO\nAPROVADO");
            }

            // The range runs from today to today, and exactly one transaction must be listed.
            var transacao = Assert.Single(new BaseSoftware().GetTransacoes(DateTime.Today, DateTime.Today));
            // The history shows the acquirer's name followed by the card description in brackets.
            Assert.Equal("Fiserv [VISA TEF]", transacao.Historico);
            Assert.Equal("VISA CREDITO\nAPROVADO", transacao.ViaCliente);
        }
    }
}
