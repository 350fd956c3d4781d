/*
 * Implements IWallet for the picpay operator over a payments REST API reached through one shared
 * RestHelper. Every call sends the x-picpay-token header. Criar posts an order and returns a
 * pending Proxy_Transacoes whose IDTransacao is the order's referenceId. Status and Cancelar later
 * put that IDTransacao into their routes, and Status stores the NSU that Cancelar sends. Each
 * remote call repeats while RestHelper returns null, then throws. A WebException's response body
 * is rethrown as the message of an InvalidOperationException.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Web;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.DigitalWallet.PicPay;

namespace FenteDex.Framework.DigitalWallet;

public class IWallet_PicPay : IWallet
{
    RestHelper endpoint;
    Proxy_Parametro _bank;
    Proxy_Carteira _carteira;

    #region [ Propriedades ]
    /// <summary>
    /// No bank object exists for this wallet, so Criar stores default(enum_DW_Bancos) as eBanco.
    /// </summary>
    public IBanco Banco => null;
    public enum_DW_Operadoras id => enum_DW_Operadoras.picpay;

    /// <summary>
    /// The account's UrlPix, when set, points the payments at another host (a stand-in).
    /// </summary>
    string url => string.IsNullOrEmpty(_carteira?.ContaCorrente?.UrlPix) ? "https://appws.picpay.com/ecommerce/public/payments" : _carteira.ContaCorrente.UrlPix;
    /// <summary>
    /// In production a null account yields a null token, which is still sent as the header value.
    /// </summary>
    string tokenAcess => _bank.IsHomologacao ? "PICPAY_SANDBOX_TOKEN" : _carteira.ContaCorrente?.ClientApplicationPix;

    #endregion

    #region [ Construtores ]

    public IWallet_PicPay(Proxy_Parametro objParams)
    {
        _bank = objParams;
        // Matches on the operator only, with no bank filter, and takes the first such wallet.
        _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id);
        endpoint = new RestHelper(_bank);
    }
    #endregion

    #region [ Métodos ]
    public bool IsCadastrarUrl(string url)
    {
        return true;
    }

    public bool IsLiberado()
    {
        return _carteira is not null;
    }

    public Proxy_Transacoes Cancelar(Proxy_Transacoes log)
    {
        try
        {
            var count = 0;
            Cancel_Resp? response;
            // The loop condition is checked after count is incremented, so there are at most four
            // attempts: count 1 to 4, stopping at the first non-null reply.
            do
            {
                count += 1;
                Cancel_Req? request = null;
                // A null NSU sends no body; an empty NSU sends a body with authorizationId null.
                if (log.NSU is not null)
                {
                    request = new()
                    {
                        authorizationId = string.IsNullOrEmpty(log.NSU) ? null : log.NSU
                    };
                }

                response = endpoint.Ws_RequestObj<Cancel_Resp, Cancel_Req>(enum_Verbs.POST, enum_ContentTypeWs.json, url + "/" + log.IDTransacao + "/" + "cancellations", request, new Dictionary<string, string>() { { "x-picpay-token", tokenAcess } });
            } while (response is null && count <= 3);

            if (response is null)
                throw new InvalidOperationException("Não foi possivel cancelar a cobrança em aberto!");

            if (response is not null)
            {
                log.eStatus = enum_DW_Status.cancelado;
                // The cancellationId from the reply is kept as the cancellation NSU, and the
                // status becomes cancelado.
                log.NSU_Cancelamento = response.cancellationId;
            }

            return log;
        }
        catch (WebException ex)
        {
            // The server's error body becomes the message, so callers see the API's own error
            // text.
            throw new InvalidOperationException(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
        }
        catch (Exception ex)
        {
            // Any other failure is rewrapped with only its message, including the
            // InvalidOperationException thrown above when every attempt fails.
            throw new InvalidOperationException(ex.Message);
        }
    }

    public Proxy_Transacoes Criar(decimal value, Proxy_Push push)
    {
        try
        {
            var count = 0;
            Order_Resp? response;
            do
            {
                count += 1;
                // The order is rebuilt on each attempt, so every retry gets a new referenceId and
                // an expiry one hour from the local clock.
                var request = new Order_Req()
                {
                    referenceId = Guid.NewGuid().ToString("N"),
                    expiresAt = DateTime.Now.AddHours(1),
                    value = value,
                    buyer = new Buyer()
                    {
                        firstName = push?.Nome ?? "Sem Identificacao",
                        lastName = push?.SobreNome ?? "Sem Identificacao",
                        document = push?.Documento ?? "0",
                        email = push?.EmailAddress ?? "teste@picpay.com",
                        phone = push?.Telefone ?? "+55 27 12345-6789"
                    }
                };


                response = endpoint.Ws_RequestObj<Order_Resp, Order_Req>(enum_Verbs.POST, enum_ContentTypeWs.json, 
                    url, request, new Dictionary<string, string>(){ { "x-picpay-token", tokenAcess } });
            } while (response is null && count <= 3);

            if (response is null)
                throw new InvalidOperationException("Não foi possivel gerar a cobrança de venda, após 3 tentativas!");

            // No fee is charged here: ValorAdm is zero and the net value equals the gross value.
            return new Proxy_Transacoes()
            {
                eIntegradora = enum_DW_Integradora.Techpay,
                eOperadora = enum_DW_Operadoras.picpay,
                eBanco = Banco?.id ?? default(enum_DW_Bancos),

                DataHora = DateTime.Now,
                IDTransacao = response.referenceId,
                QrCode = response.qrcode.content,
                ValorBruto = value,
                ValorAdm = 0.00M,
                ValorLiquido = value,

                Chave = string.Empty,
                InformacaoAdicional = string.Empty,
                Documento = string.Empty,
                Pagador = string.Empty,

                eStatus = enum_DW_Status.pendente
            };
        }
        catch (WebException ex)
        {
            throw new InvalidOperationException(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(ex.Message);
        }
    }

    public Proxy_Transacoes Status(Proxy_Transacoes log, bool IsAdm = false)
    {
        try
        {
            var count = 0;
            Status_Resp? response;
            do
            {
                count += 1;

                // Status is a GET on "{url}/{IDTransacao}/status" with no request body.
                response = endpoint.Ws_Request<Status_Resp, Status_Req>(enum_Verbs.GET, enum_ContentTypeWs.json,
                    url + "/" + log.IDTransacao + "/" + "status", new Dictionary<string, string>() { { "x-picpay-token", tokenAcess } });
            } while (response is null && count <= 3);

            if (response is null)
                throw new InvalidOperationException("Não foi possivel obter o status da cobrança em aberto!");

            #region [ Atualizar Status da Atualizacao ]
            // Maps the API status onto enum_DW_Status. Any status outside these four groups leaves
            // log.eStatus unchanged.
            if (response.status == enum_StatusPicPay.created)
            {
                log.eStatus = enum_DW_Status.pendente;
            }
            else if (response.status == enum_StatusPicPay.analysis)
            {
                log.eStatus = enum_DW_Status.analise;
            }
            else if (new enum_StatusPicPay[] { enum_StatusPicPay.paid, enum_StatusPicPay.completed }.Contains(response.status))
            {
                log.eStatus = enum_DW_Status.pago;
                // The authorizationId is stored only on paid or completed, and Cancelar later
                // sends it as the authorization to cancel.
                log.NSU = response.authorizationId;
            }
            else if (new enum_StatusPicPay[] { enum_StatusPicPay.expired, enum_StatusPicPay.refunded, enum_StatusPicPay.chargeback }.Contains(response.status))
            {
                log.eStatus = enum_DW_Status.cancelado;
            }
            #endregion

            return log;
        }
        catch (WebException ex)
        {
            throw new InvalidOperationException(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(ex.Message);
        }
    }

    /// <summary>
    /// PicPay reads one payment only through its status route; there is no period listing and no
    /// bank list.
    /// </summary>
    public Proxy_Transacoes Consulta(Proxy_Transacoes log) => Status(log);
    public List<Proxy_Transacoes> Consulta_Periodo(DateTime dtInicio, DateTime dtFinal) => throw new NotImplementedException();
    public List<Proxy_ListItem> Listagem_Bancos(bool IsLoad) => throw new NotImplementedException();

    /// <summary>
    /// Webhook registration makes no remote call and always reports success.
    /// </summary>
    public bool WebHookCadastrar(string urlCallback)
    {
        return true;
    }

    public string WebHookConsultar()
    {
        return string.Empty;
    }

    public bool WebHookRemover()
    {
        return true;
    }
    #endregion
}
