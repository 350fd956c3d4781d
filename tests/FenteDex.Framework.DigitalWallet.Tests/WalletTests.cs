/*
 * Runs create, query and cancel cycles through BaseWallet against two local HTTP servers, one per
 * wallet operator, each started on a port that FreePort found free. The constructor sets pt-BR
 * culture, starts both servers and builds BaseWallet from two card entries whose
 * Contas_Correntes.UrlPix point at those servers, so every wallet call in a test goes over
 * loopback. A test marks a charge as paid by posting to the server's /stub/pagar/{id} route
 * through Pagar and then reads the new status back through the wallet. xUnit builds a fresh
 * instance for each test, so each test gets new servers, and Dispose stops them afterwards.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Stubs.Wallets;
using Xunit;

namespace FenteDex.Framework.DigitalWallet.Tests
{
    /// <summary>
    /// The PicPay and Ame payments through BaseWallet, as 013's payment window drives them (no push
    /// data), each account's UrlPix pointing at its stand-in (stubs/Wallets) on this machine.
    /// </summary>
    public class WalletTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so both ports are picked before
        /// either server is started.
        /// </summary>
        private readonly PicPayServer _picpay = new PicPayServer(FreePort());
        private readonly AmeServer _ame = new AmeServer(FreePort());
        private readonly BaseWallet _wallet;

        public WalletTests()
        {
            // Sets the culture of the test thread and also the default for threads created later,
            // so code running off this thread formats amounts with the pt-BR comma as well.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pt-BR");
            _picpay.Start();
            _ame.Start();
            // OperadoraDigital ties each card to an operator. The picpay entry carries only a
            // token in ClientApplicationPix, while the ame entry also carries a client id and
            // secret.
            var cartoes = new List<Proxy_CartoesCD>
            {
                new Proxy_CartoesCD { Codigo = 8, OperadoraDigital = (int)enum_DW_Operadoras.picpay, Contas_Correntes = new Proxy_ContasCorrentes { ClientApplicationPix = "token-picpay", UrlPix = _picpay.Url + "/ecommerce/public/payments" } },
                new Proxy_CartoesCD { Codigo = 9, OperadoraDigital = (int)enum_DW_Operadoras.ame, Contas_Correntes = new Proxy_ContasCorrentes { ClientIdPix = "cliente-ame", ClientSecretPix = "segredo", ClientApplicationPix = "token-ame", UrlPix = _ame.Url + "/transacoes/v1" } },
            };
            _wallet = new BaseWallet(cartoes, new Proxy_Empresa { IdPdv = 2, CNPJ = "12.345.678/0001-90", RazaoSocial = "Auto Posto", Cidade = "Porto Alegre" }, false);
        }

        public void Dispose()
        {
            _picpay.Dispose();
            _ame.Dispose();
        }

        private static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>
        /// Marks the charge with this IDTransacao as paid on the given server. The assertion fails
        /// the test at once if the server does not answer 200 OK.
        /// </summary>
        private static void Pagar(string url, string id)
        {
            using var http = new HttpClient();
            Assert.Equal(HttpStatusCode.OK, http.PostAsync($"{url}/stub/pagar/{id}", null).Result.StatusCode);
        }

        [Fact]
        public void PicPay_CriaConsultaEDevolveOPagamento()
        {
            // A null second argument is the path without push data. A picpay charge starts as
            // pendente, and its QrCode is the server's checkout URL for the new IDTransacao.
            var log = _wallet.Criar(new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.picpay, ValorLiquido = 20.00m }, null);
            Assert.Equal(enum_DW_Status.pendente, log.eStatus);
            Assert.Equal($"{_picpay.Url}/checkout/{log.IDTransacao}", log.QrCode);
            // Querying before payment must still report pendente, so a query alone does not change
            // the charge.
            Assert.Equal(enum_DW_Status.pendente, _wallet.Status(log, false).eStatus);

            Pagar(_picpay.Url, log.IDTransacao);
            // After payment, Consulta must switch the status to pago and also fill NSU.
            log = _wallet.Consulta(log);
            Assert.Equal(enum_DW_Status.pago, log.eStatus);
            Assert.False(string.IsNullOrEmpty(log.NSU));

            log = _wallet.Cancelar(log);
            Assert.Equal(enum_DW_Status.cancelado, log.eStatus);
            Assert.False(string.IsNullOrEmpty(log.NSU_Cancelamento));
            // Setting the local status back to pago shows that Consulta takes the status from the
            // server rather than from the log it is given, because the server still reports the
            // charge as cancelled.
            log.eStatus = enum_DW_Status.pago;
            Assert.Equal(enum_DW_Status.cancelado, _wallet.Consulta(log).eStatus);
        }

        [Fact]
        public void PicPay_CobrancasSeguidasTemReferenciasProprias()
        {
            // Three charges in under a second: at least two of them fall in the same second.
            var ids = Enumerable.Range(1, 3).Select(i => _wallet.Criar(new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.picpay, ValorLiquido = i }, null).IDTransacao).ToList();

            // A count of 3 distinct values means each charge got its own IDTransacao, even when
            // two were created in the same second.
            Assert.Equal(3, ids.Distinct().Count());
        }

        [Fact]
        public void Ame_CriaConsultaEDevolveOPagamento()
        {
            // ame charges use another set of status values (Aberta, Aprovado, Cancelada) than
            // picpay charges.
            var log = _wallet.Criar(new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.ame, ValorLiquido = 12.34m }, null);
            Assert.Equal(enum_DW_Status.Aberta, log.eStatus);
            Assert.Equal(12.34m, log.ValorLiquido);
            Assert.Equal($"{_ame.Url}/qrcode/{log.IDTransacao}", log.QrCode);
            Assert.Equal(enum_DW_Status.Aberta, _wallet.Status(log, false).eStatus);

            Pagar(_ame.Url, log.IDTransacao);
            log = _wallet.Status(log, false);
            Assert.Equal(enum_DW_Status.Aprovado, log.eStatus);
            // The expected NSU "1" holds because the ame server was started fresh for this test
            // and this is its first payment.
            Assert.Equal("1", log.NSU);

            log = _wallet.Cancelar(log);
            Assert.Equal(enum_DW_Status.Cancelada, log.eStatus);
            // This is the same check as in the picpay test, but through Status: the cancellation
            // is read from the server, not from the forced local value.
            log.eStatus = enum_DW_Status.Aprovado;
            Assert.Equal(enum_DW_Status.Cancelada, _wallet.Status(log, false).eStatus);
        }
    }
}
