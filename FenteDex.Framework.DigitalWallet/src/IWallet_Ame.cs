/*
 * Talks to the order API over REST through RestHelper. Criar posts an order and returns a new open
 * transaction with its QR code link, while Cancelar deletes and Status reads an order by
 * IDTransacao. The constructor takes the first ame entry from TechPay, and each request reads its
 * URL and credentials from that entry's account in production or from fixed values in
 * homologation. Amounts travel in cents. Web errors leave each method as InvalidOperationException
 * carrying the response body when there is one.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using FenteDex.Framework.DigitalWallet.Ame;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using static System.Net.Mime.MediaTypeNames;

namespace FenteDex.Framework.DigitalWallet
{
    public partial class IWallet_Ame : IWallet
    {
        private RestHelper endpoint;
        private Proxy_Parametro _bank;
        private Proxy_Carteira _carteira;

        public IWallet_Ame(Proxy_Parametro objParams)
        {
            _bank = objParams;
            // The first ame entry wins when several exist; with none this is null, IsLiberado is
            // false and, in production, the credential getters throw NullReferenceException.
            _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id);
            endpoint = new RestHelper(_bank);
        }

        /// <summary>
        /// IsHomologacao switches every request between the production and homologation hosts; in
        /// production the account's UrlPix, when set, points them at another host (a stand-in).
        /// </summary>
        private string url => !_bank.IsHomologacao ? (string.IsNullOrEmpty(_carteira?.ContaCorrente?.UrlPix) ? "https://api-amedigital.sensedia.com/transacoes/v1" : _carteira.ContaCorrente.UrlPix) : "https://api-amedigital.sensedia.com/hml/transacoes/v1/";

        private string client_id => !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientIdPix : "<client-id>";
        private string client_secret => !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientSecretPix : "<client-secret>";
        private string client_acessToken => !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientApplicationPix : "<access-token>";

        public IBanco Banco => null;
        public enum_DW_Operadoras id => enum_DW_Operadoras.ame;

        public bool IsCadastrarUrl(string url) { return true; }
        public bool IsLiberado() => _carteira != null;

        public Proxy_Transacoes Cancelar(Proxy_Transacoes log)
        {
            try
            {
                var count = 0;
                Orders_DateTime orders;

                // Repeats only while the API answers null: count is 1 after the first request and
                // the loop goes on while it is at most 3, so up to four requests are sent. A
                // WebException leaves the loop at once.
                do
                {
                    count++;
                    orders = endpoint.Ws_Request<Orders_DateTime, Orders_DateTime>(enum_Verbs.DELETE, enum_ContentTypeWs.JSon, Url_Services("/ordens/{0}", log.IDTransacao), GetHeader_Credentials());
                }
                while (orders == null && count <= 3);

                if (orders == null)
                    throw new InvalidOperationException("Não foi possivel cancelar a cobrança em aberto!");

                // The passed transaction is changed in place and returned, not copied.
                log.eStatus = enum_DW_Status.Cancelada;

                return log;
            }
            catch (WebException ex)
            {
                // Prefers the server's response body over the exception message, so the API's
                // error text reaches the caller.
                throw new InvalidOperationException(ex.Response != null ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd() : ex.Message);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(ex.Message);
            }
        }

        public Proxy_Transacoes Criar(decimal value, Proxy_Push push)
        {
            try
            {
                var count = 0;
                Orders_DateTime data;

                do
                {
                    count++;

                    // The order is rebuilt on each attempt, so its description carries that
                    // attempt's timestamp. Amounts go in cents, truncated by the long cast: 12.345
                    // becomes 1234.
                    var order = new Orders_DateTime
                    {
                        Title = "BeltaDex",
                        Description = $"Pedido {DateTime.Now:ddMMyyHHmmss}",
                        Amount = (long)(value * 100),
                        Type = "PAYMENT",
                        Currency = "BRL",
                        Attributes = new Attributes
                        {
                            TransactionChangedCallbackUrl = _carteira.EnderecoWebHook,
                            PaymentOnce = true,
                            RiskHubProvider = "SYNC",
                            Origin = "PDV",
                            Items = new List<Item>() { new Item { Ean = null, Sku = "1", Amount = (long)(value * 100), Quantity = 1, Description = "Item 1" } },
                            CustomPayload = new CustomPayload { IsFrom = "FENTEDEXNET" }
                        }
                    };

                    data = endpoint.Ws_RequestObj<Orders_DateTime, Orders_DateTime>(enum_Verbs.POST, enum_ContentTypeWs.JSon, Url_Services("/ordens"), order, GetHeader_Credentials());
                }
                while (data == null && count <= 3);

                // The answer's amount is divided back, so 1234 cents gives 12.34 for both gross
                // and net values, with no fee.
                if (data == null)
                    throw new InvalidOperationException("Não foi possivel gerar a cobrança de venda, após 3 tentativas!");
                else
                    return new Proxy_Transacoes
                    {
                        eIntegradora = enum_DW_Integradora.Banco,
                        eOperadora = enum_DW_Operadoras.ame,
                        eBanco = enum_DW_Bancos.nenhum,
                        DataHora = DateTime.Now,
                        IDTransacao = data.Id.ToString(),
                        QrCode = data.QrCodeLink,
                        ValorBruto = (decimal)data.Amount / 100,
                        ValorAdm = 0,
                        ValorLiquido = (decimal)data.Amount / 100,
                        Chave = string.Empty,
                        InformacaoAdicional = string.Empty,
                        Documento = string.Empty,
                        Pagador = string.Empty,
                        eStatus = enum_DW_Status.Aberta
                    };
            }
            catch (WebException ex)
            {
                throw new InvalidOperationException(ex.Response != null ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd() : ex.Message);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(ex.Message);
            }
        }

        /// <summary>
        /// Reads the order back from the same route Cancelar deletes; a status outside the lists
        /// leaves eStatus as it was. AUTHORIZED is the status an order without a payment reads as
        /// (the enum's default), so it counts as paid only with the payment's NSU.
        /// </summary>
        public Proxy_Transacoes Status(Proxy_Transacoes log, bool IsAdm = false)
        {
            try
            {
                // A single request with no retry; a null answer throws NullReferenceException,
                // which this catch does not handle.
                var orders = endpoint.Ws_Request<Orders_DateTime, Orders_DateTime>(enum_Verbs.GET, enum_ContentTypeWs.JSon, Url_Services("/ordens/{0}", log.IDTransacao), GetHeader_Credentials());

                // Approval needs both a nonzero NSU and one of the three accepted statuses; the
                // NSU is then stored as text.
                if (orders.Nsu != 0 && new[] { enum_DW_Status_Ame.AUTHORIZED, enum_DW_Status_Ame.CAPTURED, enum_DW_Status_Ame.SUCCESS }.Contains(orders.Status))
                {
                    log.eStatus = enum_DW_Status.Aprovado;
                    log.NSU = orders.Nsu.ToString();
                }
                else if (new[] { enum_DW_Status_Ame.DENIED, enum_DW_Status_Ame.CANCELED, enum_DW_Status_Ame.CANCELLED, enum_DW_Status_Ame.REFUNDED }.Contains(orders.Status))
                    log.eStatus = enum_DW_Status.Cancelada;

                return log;
            }
            catch (WebException ex)
            {
                throw new InvalidOperationException(ex.Response != null ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd() : ex.Message);
            }
        }

        /// <summary>
        /// These throw NotImplementedException, which BaseWallet rethrows as
        /// InvalidOperationException without retrying.
        /// </summary>
        public Proxy_Transacoes Consulta(Proxy_Transacoes log) => throw new NotImplementedException();
        public List<Proxy_Transacoes> Consulta_Periodo(DateTime dtInicio, DateTime dtFinal) => throw new NotImplementedException();
        public List<Proxy_ListItem> Listagem_Bancos(bool IsLoad) => throw new NotImplementedException();

        /// <summary>
        /// The webhook members report success without calling the API; the callback URL instead
        /// goes out with each order in Criar.
        /// </summary>
        public bool WebHookCadastrar(string urlCallback) => true;
        public string WebHookConsultar() => string.Empty;
        public bool WebHookRemover() => true;

        /// <summary>
        /// Sent as request headers on every call; in homologation they are the fixed values above.
        /// </summary>
        private Dictionary<string, string> GetHeader_Credentials() => new Dictionary<string, string> { { "client_id", client_id }, { "access_token", client_acessToken } };
        private string Url_Services(string serviceName, params string[] paramsSvc)
        {
            // After joining the service path to the base URL, each {index} is replaced by the
            // parameter at that index; with no parameters the joined URL is returned as is.
            var servico = url.FormatURL(serviceName);

            for (int index = 0; index < paramsSvc.Length; index++)
                servico = servico.Replace("{" + $"{index}" + "}", paramsSvc[index]);

            return servico;
        }
    }
}
