/*
 * Adapts the Sicredi Pix API to IBanco by picking this bank's pix wallet from the parameters and
 * building authenticated HttpWebRequests for it. Ws_Request first calls GetCredentials, which
 * obtains an OAuth client-credentials token using Basic authentication and turns it into a Bearer
 * header. It then builds the service URL through property.FormatParameters and attaches those
 * headers and the client certificate. In production, credentials, URLs and the DICT key are read
 * from the wallet's current account, with fixed Sicredi endpoints used when the URLs are blank.
 * Homologation mode uses fixed values throughout, and IsLiberado reports whether a wallet was
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DigitalWallet.Pix;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class IBanco_Sicredi : IBanco
    {
        public string chave_dict
        {
            get
            {
                // Production reads the key from the selected wallet, so a wallet must have been
                // found; homologation returns the fixed key from chave_dict_homolog.
                if (!_bank.IsHomologacao)
                {
                    return _carteira.ChaveDict;
                }

                return chave_dict_homolog;
            }
        }

        /// <summary>
        /// Supplies the homologation flag and the TechPay list that the constructor searches.
        /// </summary>
        private Proxy_Parametro _bank;
        /// <summary>
        /// Null when the constructor finds no pix entry for this bank.
        /// </summary>
        private Proxy_Carteira? _carteira;

        /// <inheritdoc />
        public enum_DW_Bancos id => enum_DW_Bancos.sicredi;

        /// <inheritdoc />
        public enum_DW_Status_Pix statusRemocao => enum_DW_Status_Pix.Removida_Pelo_PSP;

        #region Propriedades internas

        /// <summary>
        /// Guarda o usuario para o acesso SICREDI (OAuth)
        /// </summary>
        private string client_id
        {
            get
            {
                if (!_bank.IsHomologacao)
                {
                    return _carteira.ContaCorrente.ClientIdPix;
                }

                return "HOMOLOG_CLIENT_ID_PLACEHOLDER";
            }
        }

        /// <summary>
        /// Guarda a senha para o acesso SICREDI (OAuth)
        /// </summary>
        private string client_secret
        {
            get
            {
                if (!_bank.IsHomologacao)
                {
                    return _carteira.ContaCorrente.ClientSecretPix;
                }

                return "HOMOLOG_CLIENT_SECRET_PLACEHOLDER";
            }
        }

        /// <summary>
        /// Guarda a URL do token para o acesso SICREDI (OAuth)
        /// </summary>
        private string url_OAuth
        {
            get
            {
                if (!_bank.IsHomologacao)
                {
                    // A null or empty UrlPixToken falls back to the Sicredi production token
                    // endpoint, while homologation always uses the -h host.
                    if(string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken))
                        return "https://api-pix.sicredi.com.br/oauth/token";

                    return _carteira.ContaCorrente.UrlPixToken;
                }

                return "https://api-pix-h.sicredi.com.br/oauth/token";
            }
        }

        /// <summary>
        /// Guarda a URL base dos serviços SICREDI
        /// </summary>
        private string url
        {
            get
            {
                if (!_bank.IsHomologacao)
                {
                    // A null or empty UrlPix falls back to the production v2 base, and
                    // Url_Services formats every service path on top of this value.
                    if (string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix))
                        return "https://api-pix.sicredi.com.br/api/v2";

                    return _carteira.ContaCorrente.UrlPix;
                }

                return "https://api-pix-h.sicredi.com.br/api/v2";
            }
        }

        private string chave_dict_homolog
        {
            get
            {
                return "12345678000195";
            }
        }

        private System.Security.Cryptography.X509Certificates.X509Certificate2 certificado
        {
            get
            {
                // Each read builds a new X509Certificate2 from the account's certificate data and
                // password, and returns null when there is no wallet or no account.
                var carteira = _carteira;
                if (carteira?.ContaCorrente != null)
                {
                    return new System.Security.Cryptography.X509Certificates.X509Certificate2(carteira.ContaCorrente.DigitalCertificate,carteira.ContaCorrente.DigitalCertificateSenha);
                }

                return null;
            }
        }

        #endregion

        public IBanco_Sicredi(Proxy_Parametro objParams)
        {
            _bank = objParams;
            // Takes the first TechPay entry whose operator is pix and whose bank is this adapter's
            // id; a null TechPay list also leaves _carteira null.
            _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == enum_DW_Operadoras.pix && a.eBanco == id);
        }

        /// <inheritdoc />
        public bool IsCadastrarUrl(string url)
        {
            // Accepts every URL unconditionally.
            return true;
        }

        /// <inheritdoc />
        public bool IsLiberado()
        {
            // The adapter is usable only when the constructor found a matching wallet.
            return _carteira != null;
        }

        /// <inheritdoc />
        public string Message_Error(string message)
        {
            // Returns the message unchanged.
            return message;
        }

        /// <inheritdoc />
        public System.Net.HttpWebRequest Ws_Request<TResp, TReq>(object value)
        {
            // Every call requests a fresh token before building the service request, and the token
            // scope is taken from TReq.
            var headers = GetCredentials<TReq>(value);

            if (headers == null)
            {
                throw new InvalidOperationException("Não foi possivel obter as credenciais de autenticação!");
            }

            // The URL is computed from the base URL, the request value and the headers; the
            // headers are copied onto the request afterwards.
            var request = System.Net.HttpWebRequest.CreateHttp(Url_Services<TReq>(value, headers));
            if (headers != null)
            {
                foreach (var kv in headers)
                {
                    request.Headers.Add(kv.Key, kv.Value);
                }
            }

            // The client certificate is sent on service calls as well as on the token call.
            if (certificado != null)
            {
                request.ClientCertificates.Add(certificado);
            }

            return request;
        }

        /// <inheritdoc />
        public void GenerateCertificate()
        {

        }

        /// <summary>
        /// Gera URL de requisição do token de ativamento
        /// </summary>
        /// <returns></returns>
        private string Url_Auth<T>()
        {
            // With the production default, the result is the token endpoint followed by
            // "?grant_type=client_credentials&scope=" and the scope that types.GetAtr_Scope reads
            // for T.
            return url_OAuth + "?grant_type=client_credentials&scope=" + types.GetAtr_Scope(typeof(T));
        }

        /// <summary>
        /// Gera String de requisição dos serviços
        /// </summary>
        /// <param name="value">dados de requisição do serviço</param>
        /// <param name="headers">Cabeçalhos de autenticação da requisição</param>
        /// <returns></returns>
        private string Url_Services<T>(object value, Dictionary<string, string> headers)
        {
            return property.FormatParameters<T>(url, value, headers, false);
        }

        /// <summary>
        /// Obtém o token de acesso e gera os cabeçalhos de autenticação
        /// </summary>
        /// <param name="value">dados de requisição do serviço</param>
        /// <returns></returns>
        private Dictionary<string, string> GetCredentials<TReq>(object value)
        {
            // The token request carries the same client certificate as the service call.
            var reqAuth = System.Net.HttpWebRequest.CreateHttp(Url_Auth<TReq>());
            if (certificado != null)
            {
                reqAuth.ClientCertificates.Add(certificado);
            }

            var req = new RestHelper(_bank);
            // Sends a form-url-encoded request with no body, authenticated with the Base64
            // encoding of "client_id:client_secret", and reads the reply as Credenciais.
            var credenciais = req.WsPix_Request<Credenciais, Credenciais>(
                reqAuth,
                InfraStandard.Commons.Enumerators.enum_ContentTypeWs.FormUrlEncoded,
                null,
                new()
                {
                    { "Authorization", $"Basic {Credenciais.Base64Encode(client_id + ":" + client_secret)}" }
                }
                );

            // Only access_token is used from the reply, and the returned dictionary holds a single
            // Authorization entry.
            return new Dictionary<string, string>
                    {
                        { "Authorization", "Bearer " + credenciais.access_token }
                    };
        }
    }
}
