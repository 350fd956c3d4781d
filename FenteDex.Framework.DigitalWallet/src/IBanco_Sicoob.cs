/*
 * Builds authenticated Sicoob Pix requests for the IBanco contract. The constructor selects this
 * bank's Pix wallet. Credentials, addresses and the DICT key switch on _bank.IsHomologacao between
 * fixed test values and the wallet's account data, with default live addresses used when the
 * account's are empty. Ws_Request gets a bearer header from GetCredentials, which posts the grant
 * type, id, secret and the request type's scope as form data. It then creates the service request
 * and attaches the client certificate in either mode. IsLiberado tells whether a wallet was found;
 * live-mode properties throw without one.
 */
using System.Collections.Generic;

using System.Net;
using System.Linq;
using Newtonsoft.Json;



using FenteDex.Framework.DigitalWallet.Pix;
using System.Net.Http;
using System;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using Proxy = FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class IBanco_Sicoob : IBanco
    {
        private string client_id
        {
            get
            {
                // Live mode reads the wallet's account and throws if no Sicoob Pix wallet matched.
                return !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientIdPix : "<SANDBOX_CLIENT_ID>";
            }
        }

        private string client_secret
        {
            get
            {
                return !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientSecretPix : "<SANDBOX_CLIENT_SECRET>";
            }
        }

        private string url_OAuth
        {
            get
            {
                // Test mode uses a fixed token address; live mode prefers the account's token URL,
                // falling back to the default.
                return _bank.IsHomologacao ? "https://api-homol.sicoob.com.br/cooperado/pix/token" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken) ? "https://auth.sicoob.com.br/auth/realms/cooperado/protocol/openid-connect/token" : _carteira.ContaCorrente.UrlPixToken;
            }
        }

        /// <summary>
        /// Test mode uses the fixed sandbox base; live mode uses the account's UrlPix, or the
        /// default live address when that is null or empty.
        /// </summary>
        private string url { get { return _bank.IsHomologacao ? "https://api-homol.sicoob.com.br/cooperado/pix/api/v2" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix) ? "https://api.sicoob.com.br/pix/api/v2" : _carteira.ContaCorrente.UrlPix; } }

        private string chave_dict_homolog
        {
            get
            {
                return "teste-api-pix@sicoob.com.br";
            }
        }

        public string chave_dict
        {
            get
            {
                // Live mode returns the wallet's DICT key and test mode the fixed test key; a
                // missing wallet throws only in live mode.
                return !_bank.IsHomologacao ? _carteira.ChaveDict : chave_dict_homolog;
            }
        }

        private Proxy.Proxy_Parametro _bank;
        /// <summary>
        /// Null when the constructor found no Pix wallet for Sicoob; it is never reassigned
        /// afterwards.
        /// </summary>
        private Proxy.Proxy_Carteira _carteira;


        public enum_DW_Bancos id { get { return enum_DW_Bancos.sicoob; } }

        public enum_DW_Status_Pix statusRemocao
        {
            get
            {
                // Removal is reported as done by the PSP, unlike the other banks, which report it
                // as done by the receiving user.
                return enum_DW_Status_Pix.REMOVIDA_PELO_PSP;
            }
        }

        X509Certificate2 certificado
        {
            get
            {
                // Built on every read, for any existing account, even without certificate bytes.
                return (_carteira?.ContaCorrente != null) ? new X509Certificate2(_carteira.ContaCorrente.DigitalCertificate, _carteira.ContaCorrente.DigitalCertificateSenha, X509KeyStorageFlags.Exportable) : null;
            }
        }

        public IBanco_Sicoob(Proxy.Proxy_Parametro objParams)
        {
            _bank = objParams;
            // Only wallets with the Pix operator and the Sicoob bank id qualify; the first match
            // in TechPay wins.
            _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == enum_DW_Operadoras.pix && a.eBanco == this.id);
        }

        public bool IsCadastrarUrl(string url)
        {
            return true;
        }

        public bool IsLiberado()
        {
            return _carteira != null;
        }

        public string Message_Error(string message)
        {
            return message;
        }

        public HttpWebRequest Ws_Request<TResp, TReq>(dynamic value)
        {
            // Each call fetches a fresh token for TReq; nothing is cached between requests.
            var headers = GetCredentials<TReq>(value);

            if (headers == null)
                throw new InvalidOperationException("Não foi possivel obter as credenciais de autenticação!");

            var req = WebRequest.CreateHttp(this.Url_Services<TReq>(value, headers));


            if (headers != null)
            {
                foreach (var item in headers)
                {
                    req.Headers.Add(item.Key, item.Value);
                }
            }

            // The certificate is attached in both test and live mode. The getter builds one new
            // object for this check and another for the Add.
            if (certificado != null)
            {
                req.ClientCertificates.Add(certificado);
            }

            return req;
        }



        /// <summary>
        /// Nothing happens here; certificates come only from the wallet's stored bytes and
        /// password.
        /// </summary>
        public void GenerateCertificate()
        {


        }

        /// <summary>
        /// This method is public here, unlike in the other bank classes; the headers from
        /// GetCredentials are passed along with the base url.
        /// </summary>
        public string Url_Services<T>(dynamic value, Dictionary<string, string> headers)
        {
            return property.FormatParameters<T>(url, value, headers);
        }


        Dictionary<string, string> GetCredentials<TReq>(dynamic value)
        {

            // The token endpoint gets the client certificate when one exists, in both modes.
            var request = WebRequest.CreateHttp(url_OAuth);

            if (certificado != null)
            {
                request.ClientCertificates.Add(certificado);
            }

            // Unlike Santander, grant_type and the request type's scope are sent in the form body
            // rather than the URL.
            var data = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", client_id },
                { "client_secret", client_secret },
                { "scope", typeof(TReq).GetAtr_Scope() }
            };
            RestHelper restHelper = new RestHelper(_bank);

            // The call sends form data with no extra request headers. The returned Credenciais
            // supplies access_token, and a null result makes the next line throw.
            var cred = restHelper.WsPix_Request<Credenciais, Credenciais>(request, enum_ContentTypeWs.FORMDATA, null, null, data, false);

            // Only the bearer header is returned, so Ws_Request adds just Authorization to the
            // service request.
            return new Dictionary<string, string>() { { "Authorization", "Bearer " + cred.access_token } };
        }
    }
}
