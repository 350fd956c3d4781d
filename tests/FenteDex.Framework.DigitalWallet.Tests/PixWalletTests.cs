/*
 * These tests run BaseWallet's Pix operations against a PixBankServer started in this process on a
 * free loopback port. The wallet gets one Banco do Brasil Pix card whose URLs point at that
 * server. xUnit makes a new instance for each test, so each test has its own server and wallet,
 * and Dispose stops the server. Pagar marks a charge as paid through the server's /stub/pagar
 * endpoint. The tests then check the statuses, NSU prefixes, payer data and txids that Status,
 * Consulta, Cancelar and Consulta_Periodo report back.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using FenteDex.DigitalWalletClient.App;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Stubs.PixBank;
using Xunit;

namespace FenteDex.Framework.DigitalWallet.Tests
{
    /// <summary>
    /// The Pix jobs through BaseWallet, as the programs join it, on the Banco do Brasil client
    /// pointed at the bank stand-in (stubs/PixBank) on this machine.
    /// </summary>
    public class PixWalletTests : IDisposable
    {
        private readonly PixBankServer _bank;
        private readonly BaseWallet _wallet;

        public PixWalletTests()
        {
            // The wallet reads the bank's "10.50" as "10,50" with the current culture.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pt-BR");

            // The listener only finds a free port. It is stopped before the server binds that
            // port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _bank = new PixBankServer(port);
            _bank.Start();

            var cartoes = new List<Proxy_CartoesCD>
            {
                new Proxy_CartoesCD
                {
                    Codigo = 7, Descrição = "PIX BB", OperadoraDigital = (int)enum_DW_Operadoras.pix,
                    Contas_Correntes = new Proxy_ContasCorrentes
                    {
                        Banco = "001", ChavePix = "posto@example.com", ClientIdPix = "cliente", ClientSecretPix = "segredo",
                        ClientApplicationPix = "chave-app", UrlPix = _bank.Url + "/pix/v1", UrlPixToken = _bank.Url + "/oauth/token"
                    }
                }
            };
            // IdPdv 2 becomes "002" in the txid. The name (over 25 characters, with accents) and
            // the city (over 15) exercise the cutting checked in the BR Code.
            var empresa = new Proxy_Empresa { IdPdv = 2, CNPJ = "12.345.678/0001-90", RazaoSocial = "Auto Posto São João da Serra Ltda", Cidade = "Porto Alegre do Sul" };
            _wallet = new BaseWallet(cartoes, empresa, false);
        }

        public void Dispose() => _bank.Dispose();

        private Proxy_Transacoes Criar(decimal valor) =>
            _wallet.Criar(new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, eBanco = enum_DW_Bancos.brasil, ValorLiquido = valor }, new Proxy_Push());

        private void Pagar(string txid)
        {
            using var http = new HttpClient();
            // The endpoint pays the charge with this txid in the name of the given payer. Status
            // later reports that name and CPF.
            var resp = http.PostAsync($"{_bank.Url}/stub/pagar/{txid}", new StringContent("{\"nome\":\"Maria Souza\",\"cpf\":\"12345678909\"}", Encoding.UTF8, "application/json")).Result;
            Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
        }

        [Fact]
        public void Criar_GeraCobrancaComTxidDoPdvEBrCodeDaLocation()
        {
            var log = Criar(10.50m);

            Assert.Equal(enum_DW_Status.Gerado, log.eStatus);
            Assert.Equal(10.50m, log.ValorLiquido);
            Assert.Equal("posto@example.com", log.Chave);
            // "T" + PDV 002 + CNPJ digits, zeros, then the 15-digit ddMMyyHHmmssfff stamp: 35 characters.
            Assert.Equal(35, log.IDTransacao.Length);
            // "T" plus "002" plus the 14 CNPJ digits makes 18 characters. Two zeros come next,
            // then the 15-digit stamp from index 20: 1+3+14+2+15 = 35.
            Assert.StartsWith("T00212345678000190", log.IDTransacao);
            Assert.Matches("^[0-9]{15}$", log.IDTransacao.Substring(20));

            // Dynamic BR Code: location in field 26/25, name cut to 25 and city to 15, txid "***", CRC last.
            var qr = log.QrCode;
            // Field 00 holds "01" and field 01 holds "12", which marks the code as dynamic.
            Assert.StartsWith("000201010212", qr);
            // The location length is written as two digits, because EMV fields carry a two-digit
            // length before the value.
            Assert.Contains($"0014br.gov.bcb.pix25{log.Location.Length:00}{log.Location}", qr);
            // MCC 0000, currency 986 and country BR come before the name, which is uppercased
            // without accents and cut to 25 ("AUTO POSTO SAO JOAO DA SE"). The city is cut to 15
            // ("PORTO ALEGRE DO").
            Assert.Contains("5204000053039865802BR5925AUTO POSTO SAO JOAO DA SE6015PORTO ALEGRE DO62070503***6304", qr);
            // The CRC is computed over everything before its four hex digits, including the "6304"
            // tag and length.
            Assert.Equal(BrCode.Crc16(qr.Substring(0, qr.Length - 4)), qr.Substring(qr.Length - 4));
        }

        [Fact]
        public void Status_FicaPendenteAtePagarEDepoisAprova()
        {
            var log = Criar(25.00m);

            log = _wallet.Status(log, false);
            Assert.Equal(enum_DW_Status.Gerado, log.eStatus);
            // Until the charge is paid, Status keeps it as Gerado with no NSU.
            Assert.True(string.IsNullOrEmpty(log.NSU));

            Pagar(log.IDTransacao);
            log = _wallet.Status(log, false);

            Assert.Equal(enum_DW_Status.Aprovado, log.eStatus);
            // The NSU is the Pix end-to-end id, which starts with "E".
            Assert.StartsWith("E", log.NSU);
            Assert.Equal("Maria Souza", log.Pagador);
            Assert.Equal("12345678909", log.Documento);
            Assert.False(log.IsCancelado);
        }

        [Fact]
        public void Cancelar_PixPagoDevolveOValor()
        {
            var log = Criar(12.34m);
            Pagar(log.IDTransacao);
            log = _wallet.Status(log, false);

            log = _wallet.Cancelar(log);

            Assert.Equal(enum_DW_Status.Cancelado, log.eStatus);
            Assert.True(log.IsCancelado);
            Assert.StartsWith("D", log.NSU_Cancelamento);
            // Read back from the bank, the Pix now lists the refund.
            log.eStatus = enum_DW_Status.Aprovado;
            log = _wallet.Consulta(log);
            Assert.Equal(enum_DW_Status.Cancelado, log.eStatus);
        }

        [Fact]
        public void Cancelar_CobrancaEmAbertoFicaRemovidaNoBanco()
        {
            var log = Criar(5.00m);

            log = _wallet.Cancelar(log);

            Assert.Equal(enum_DW_Status.Cancelada, log.eStatus);
            // The same holds here: the Cancelada status must come from the bank's record.
            log.eStatus = enum_DW_Status.Gerado;
            Assert.Equal(enum_DW_Status.Cancelada, _wallet.Consulta(log).eStatus);
        }

        [Fact]
        public void Consulta_IdAntigoDeCobrancaEmAbertoGuardaOTxidDaCobranca()
        {
            var log = Criar(7.00m);
            // An older record keeps only the 15-digit stamp; the wallet tries the txid with the CNPJ first.
            var antigo = new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, eBanco = enum_DW_Bancos.brasil, eStatus = enum_DW_Status.Gerado, IDTransacao = log.IDTransacao.Substring(20) };

            var lido = _wallet.Consulta(antigo);

            Assert.Equal(log.IDTransacao, lido.IDTransacao);
            Assert.Equal(enum_DW_Status.Gerado, lido.eStatus);
        }

        [Fact]
        public void ConsultaPeriodo_ListaOPixRecebidoNoPeriodo()
        {
            var log = Criar(15.00m);
            Pagar(log.IDTransacao);
            // As 013's list of transactions asks each operator for the period.
            var transacao = new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, eBanco = enum_DW_Bancos.brasil };
            _wallet.RefreshOperadora(transacao);

            // A window from yesterday to tomorrow covers today's payment. The window three to two
            // days back below must be empty.
            var pix = Assert.Single(_wallet.Consulta_Periodo(transacao, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)));

            Assert.Equal(log.IDTransacao, pix.IDTransacao);
            Assert.Equal(enum_DW_Status.Aprovado, pix.eStatus);
            Assert.Equal(15.00m, pix.ValorLiquido);
            Assert.Equal("Maria Souza", pix.Pagador);
            Assert.StartsWith("E", pix.NSU);
            Assert.Empty(_wallet.Consulta_Periodo(transacao, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2)));
        }

        [Fact]
        public void Criar_CobrancaRecusadaMostraOMotivoDoBanco()
        {
            // As 013's payment window: the operator is refreshed, then the charge is created.
            var transacao = new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, eBanco = enum_DW_Bancos.brasil, ValorLiquido = 0m };
            _wallet.RefreshOperadora(transacao);

            // A value of zero is refused by the bank, and DwException carries the bank's message.
            var ex = Assert.Throws<DwException>(() => _wallet.Criar(transacao, null));

            Assert.Contains("Mensagem: valor.original inválido", ex.Message);
        }

        [Fact]
        public void Devolucao_CobrancaPagaDepoisDeFecharAJanelaEDevolvidaPelo004()
        {
            var log = Criar(9.90m);
            // The window closed while the charge waited: 013 queues it as it stood, then the payer pays.
            var item = new Proxy_ItemDevolucao { IdNsu = log.NSU, IdTransacao = log.IDTransacao, Data = log.DataHora, Valor = log.ValorLiquido, eIntegradora = log.eIntegradora, eOperadora = log.eOperadora, eBanco = log.eBanco };
            Pagar(log.IDTransacao);

            // 004's retry loop: the queued payment, then its cancellation.
            var pgto = _wallet.Cancelar(item.GetTransacao(_wallet));

            // In this path the status is Canceled, while the direct refund above ends as
            // Cancelado.
            Assert.Equal(enum_DW_Status.Canceled, pgto.eStatus);
            Assert.StartsWith("D", pgto.NSU_Cancelamento);
        }

        [Fact]
        public void Consulta_IdLegadoDe15DigitosRefazOTxidDoPdv()
        {
            var criado = Criar(7.00m);
            Pagar(criado.IDTransacao);

            // No status is given, so Consulta must rebuild the full txid and read the payment from
            // the bank.
            var log = _wallet.Consulta(new Proxy_Transacoes { eOperadora = enum_DW_Operadoras.pix, eBanco = enum_DW_Bancos.brasil, IDTransacao = criado.IDTransacao.Substring(20) });

            Assert.Equal(criado.IDTransacao, log.IDTransacao);
            Assert.Equal(enum_DW_Status.Aprovado, log.eStatus);
            Assert.Equal(7.00m, log.ValorBruto);
        }
    }
}
