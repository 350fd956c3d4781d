/*
 * Builds authenticated HTTP requests for two bank Pix APIs. Each class picks its wallet from
 * Proxy_Parametro.TechPay by the pix operator and its own bank id. When IsHomologacao is set,
 * credentials, URLs and key come from sandbox constants; otherwise they come from the wallet's
 * ContaCorrente. Ws_Request first gets an OAuth client-credentials token through RestHelper, then
 * builds the service URL with property.FormatParameters and adds the bearer header. Callers get
 * back an unsent HttpWebRequest. The classes differ in where grant_type and scope travel, how
 * error text is formatted and when the client certificate is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet;

public class IBancoConstants
{
    public const string senhaPadrao = "DEFAULT_PASSWORD";
}

public class IBanco_Bradesco : IBanco
{
    #region [ Propriedades ]

    Proxy_Parametro _bank;
    /// <summary>
    /// Null when TechPay is null or has no pix entry for this bank; IsLiberado reports exactly
    /// that, and the production branches of the properties below dereference it.
    /// </summary>
    Proxy_Carteira _carteira;

    /// <summary>
    /// Sandbox mode uses the fixed sandbox key; otherwise the key is the wallet's ChaveDict.
    /// </summary>
    public string chave_dict => _bank.IsHomologacao ? chave_dict_homolog : _carteira.ChaveDict;
    public enum_DW_Bancos id => enum_DW_Bancos.bradesco;
    public enum_DW_Status_Pix statusRemocao => enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR;


    string client_id => _bank.IsHomologacao ? "BRADESCO_SANDBOX_CLIENT_ID" : _carteira.ContaCorrente.ClientIdPix;
    string client_secret => _bank.IsHomologacao ? "BRADESCO_SANDBOX_CLIENT_SECRET": _carteira.ContaCorrente.ClientSecretPix;
    /// <summary>
    /// In production an empty UrlPixToken falls back to the default token host, so a custom value
    /// replaces the whole token URL.
    /// </summary>
    string url_OAuth => _bank.IsHomologacao ? "https://qrpix-h.bradesco.com.br/oauth/token" : (string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken) ? "https://qrpix.bradesco.com.br/oauth/token" : _carteira.ContaCorrente.UrlPixToken);
    string url => _bank.IsHomologacao ? "https://qrpix-h.bradesco.com.br/v2" : (string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix) ? "https://qrpix.bradesco.com.br/v2" : _carteira.ContaCorrente.UrlPix);
    string chave_dict_homolog => "BRADESCO_SANDBOX_PIX_KEY";
    /// <summary>
    /// Read from _carteira, the bank's Pix wallet. A new certificate object is built on every read.
    /// </summary>
    X509Certificate2 certificado
    {
        get
        {
            var getCarteira = _carteira;
            // Returns null when the wallet or its account is missing, so both request builders
            // skip the certificate. Exportable keeps the private key exportable from the loaded
            // certificate.
            if (getCarteira?.ContaCorrente != null)
                return new X509Certificate2(getCarteira.ContaCorrente.DigitalCertificate, getCarteira.ContaCorrente.DigitalCertificateSenha, X509KeyStorageFlags.Exportable);

            return null;
        }
    }
    #endregion

    #region [ Construtores ]

    public IBanco_Bradesco(Proxy_Parametro objParams)
    {
        _bank = objParams;
        // FirstOrDefault keeps the first matching wallet, so duplicate entries after it are
        // ignored.
        _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == enum_DW_Operadoras.pix && a.eBanco == id);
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

    public string Message_Error(string message)
    {
        // Error text is passed back unchanged; this bank's errors get no parsing.
        return message;
    }

    public HttpWebRequest Ws_Request<TResp, TReq>(object value)
    {
        // Every call makes a full token round trip before the service request, so each Ws_Request
        // costs two HTTP calls.
        var credenciais = GetCredentials<TReq>(value);
        if (credenciais == null)
            throw new InvalidOperationException("Não foi possivel obter as credenciais de autenticação!");

        // The URL is built after the token because the credential headers are handed to
        // FormatParameters along with the value.
        var _request = (HttpWebRequest)WebRequest.Create(Url_Services<TReq>(value, credenciais));
        if (credenciais is not null)
        { foreach (var itm in credenciais) _request.Headers.Add(itm.Key, itm.Value); }
        if (certificado is not null)
            _request.ClientCertificates.Add(certificado);

        return _request;
    }

    public void GenerateCertificate()
    {

    }
    private string Url_Services<T>(object value, Dictionary<string, string> headers)
    {
        return property.FormatParameters<T>(this.url, value, headers, true);
    }

    private Dictionary<string, string> GetCredentials<TReq>(object value)
    {
        // The token request carries the same client certificate as the service request.
        var _request = (HttpWebRequest)WebRequest.Create(url_OAuth);
        if (certificado is not null)
            _request.ClientCertificates.Add(certificado);

        // grant_type and the scope travel as url-encoded form fields in the body. The scope is
        // read by GetAtr_Scope from the request type TReq.
        var _credenciais = new Dictionary<string, string>() { { "grant_type", "client_credentials" }, { "scope", FenteDex.Framework.InfraStandard.Commons.Extensions.types.GetAtr_Scope(typeof(TReq)) } };
        var endpoint = new RestHelper(_bank);
        // Basic auth is the Base64 of "client_id:client_secret"; for example, id "a" and secret
        // "b" encode the text "a:b".
        var credencial = endpoint.WsPix_Request<Pix.Credenciais, Pix.Credenciais>(_request, enum_ContentTypeWs.urlenconded, null, new Dictionary<string, string>() { { "Authorization", $"Basic {Pix.Credenciais.Base64Encode(client_id + ":" + client_secret)}" } }, _credenciais, false);

        // Only access_token is kept from the token reply, and it becomes the single header on the
        // service request.
        return new Dictionary<string, string>() { { "Authorization", $"Bearer {credencial.access_token}" } };
    }
    #endregion
}

public class IBanco_Brasil : IBanco
{
    #region [ Propriedades ]

    Proxy_Parametro _bank;
    Proxy_Carteira _carteira;

    public string chave_dict => _bank.IsHomologacao ? chave_dict_homolog : _carteira.ChaveDict;
    public enum_DW_Bancos id => enum_DW_Bancos.brasil;
    public enum_DW_Status_Pix statusRemocao => enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR;


    string client_id => _bank.IsHomologacao ? "BB_SANDBOX_CLIENT_ID" : _carteira.ContaCorrente.ClientIdPix;
    string client_secret => _bank.IsHomologacao ? "BB_SANDBOX_CLIENT_SECRET" : _carteira.ContaCorrente.ClientSecretPix;
    /// <summary>
    /// Appended as gw-dev-app-key to every service URL by Url_Services.
    /// </summary>
    string developer_application_key => _bank.IsHomologacao ? "BB_SANDBOX_DEVELOPER_APP_KEY" : _carteira.ContaCorrente.ClientApplicationPix;
    string url_OAuth => _bank.IsHomologacao ? "https://oauth.hm.bb.com.br/oauth/token" : (string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken) ? "https://oauth.bb.com.br/oauth/token" : _carteira.ContaCorrente.UrlPixToken);
    string url => _bank.IsHomologacao ? "https://api.hm.bb.com.br/pix/v1" : (string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix) ? "https://api.bb.com.br/pix/v1" : _carteira.ContaCorrente.UrlPix);
    string chave_dict_homolog => "testqrcode01@bb.com.br";
    X509Certificate2 certificado
    {
        get
        {
            var getCarteira = _carteira;
            if (getCarteira?.ContaCorrente != null)
                return new X509Certificate2(getCarteira.ContaCorrente.DigitalCertificate, getCarteira.ContaCorrente.DigitalCertificateSenha, X509KeyStorageFlags.Exportable);

            return null;
        }
    }
    #endregion

    #region [ Construtores ]

    public IBanco_Brasil(Proxy_Parametro objParams)
    {
        _bank = objParams;
        _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == enum_DW_Operadoras.pix && a.eBanco == id);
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


    /// <summary>
    /// Tries two error shapes in turn, each in its own swallowed try, and concatenates whatever
    /// blocks succeed. Non-JSON text gives an empty string. Any JSON object deserializes into
    /// ErroDefault, so for an object its block is appended too, with blank values for fields it
    /// lacks. For example, {"erros":[{"codigo":"1"}]} yields an erros block followed by an empty
    /// default block.
    /// </summary>
    public string Message_Error(string message)
    {
        var retorno = new StringBuilder();

        try
        {
            var listagem = JsonConvert.DeserializeObject<ListagemErros>(message);
            if(listagem?.erros != null)
            {
                foreach (var itm in listagem.erros)
                {
                    retorno.AppendLine($"Codigo Status: {itm.codigo}");
                    retorno.AppendLine($"Mensagem: {itm.mensagem}");
                    retorno.AppendLine($"Ocorrência: {itm.ocorrencia}");
                    retorno.AppendLine();
                }
            }
        }
        catch { }

        try
        {
            var erro = JsonConvert.DeserializeObject<ErroDefault>(message);
            if (erro is not null)
            {
                retorno.AppendLine($"Codigo Status: {erro.statusCode}");
                retorno.AppendLine($"Erro: {erro.error}");
                retorno.AppendLine($"Mensagem: {erro.message}");
                retorno.AppendLine();
            }
        }
        catch { }

        return retorno.ToString();
    }

    public HttpWebRequest Ws_Request<TResp, TReq>(object value)
    {
        var credenciais = GetCredentials<TReq>(value);
        if (credenciais == null)
            throw new InvalidOperationException("Não foi possivel obter as credenciais de autenticação!");

        var _request = (HttpWebRequest)WebRequest.Create(Url_Services<TReq>(value, credenciais));
        // Both default URLs, sandbox and production, end with "v1". So the certificate is added
        // only when a custom UrlPix ends with something else.
        if (!url.EndsWith("v1") && certificado is not null)
            _request.ClientCertificates.Add(certificado);
        if (credenciais is not null)
        { foreach (var itm in credenciais) _request.Headers.Add(itm.Key, itm.Value); }

        return _request;
    }

    public void GenerateCertificate()
    {

    }

    private string Url_Auth<T>()
    {
        // Unlike the Bradesco class, grant_type and scope go in the query string and the token
        // request has no body.
        return url_OAuth + "?grant_type=client_credentials" + "&scope=" + 
            FenteDex.Framework.InfraStandard.Commons.Extensions.types.GetAtr_Scope(typeof(T));
    }

    private string Url_Services<T>(object value, Dictionary<string, string> headers)
    {
        // A null result from FormatParameters becomes "". Every "paginacao." prefix is then
        // stripped, so "paginacao.paginaAtual=0" becomes "paginaAtual=0".
        var retorno = (property.FormatParameters<T>(this.url, value, headers, false) ?? "").Replace("paginacao.", string.Empty);

        // Every service URL gets the developer key, joined with "&" if the URL already has a
        // parameter and "?" otherwise.
        return $"{retorno}{(retorno.Contains("?") ? "&": "?")}gw-dev-app-key={developer_application_key}";
    }

    private Dictionary<string, string> GetCredentials<TReq>(object value)
    {
        var _request = (HttpWebRequest)WebRequest.Create(Url_Auth<TReq>());

        var endpoint = new RestHelper(_bank);
        // The body argument is null here because the parameters already sit in the URL built by
        // Url_Auth.
        var credencial = endpoint.WsPix_Request<Pix.Credenciais, Pix.Credenciais>(_request, enum_ContentTypeWs.urlenconded, null, new Dictionary<string, string>() { { "Authorization", $"Basic {Pix.Credenciais.Base64Encode(client_id + ":" + client_secret)}" } }, null, false);

        return new Dictionary<string, string>() { { "Authorization", $"Bearer {credencial.access_token}" } };
    }

    /// <summary>
    /// Error shape for a reply carrying an erros array; Message_Error prints codigo, mensagem and
    /// ocorrencia for each entry.
    /// </summary>
    private class ListagemErros
    {
        public Erros[] erros { get; set; }   
    }

    private class Erros
    {
        public string codigo { get; set; }
        public string versao { get; set; }
        public string mensagem { get; set; }
        public string ocorrencia { get; set; }
    }

    /// <summary>
    /// Flat error shape with statusCode, error and message, tried by Message_Error after the erros
    /// list.
    /// </summary>
    private class ErroDefault
    {
        public string statusCode { get; set; }
        public string error { get; set; }
        public string message { get; set; }
    }
    #endregion
}
