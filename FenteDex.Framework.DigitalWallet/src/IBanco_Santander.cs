/*
 * Builds authenticated Santander Pix requests for the IBanco contract. The constructor picks this
 * bank's Pix wallet out of the parameter object. Every credential, address and key property then
 * branches on _bank.IsHomologacao: test mode uses fixed values, while live mode reads the wallet's
 * account and falls back to default addresses when the account leaves them empty. Ws_Request first
 * calls GetCredentials, which posts the client id and secret to a token address scoped by the
 * request type. It then builds the service request from the returned bearer header and attaches
 * the client certificate. Callers should check IsLiberado before live use, since the live-mode
 * properties dereference the wallet.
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
    public class IBanco_Santander : IBanco
    {
        private string client_id
        {
            get
            {
                // Live mode reads the wallet's account and throws if no Santander Pix wallet
                // matched.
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
                // Live mode prefers the account's UrlPixToken; a null or empty value selects the
                // default live token address. Url_Auth appends the query string to whichever
                // address this yields.
                return _bank.IsHomologacao ? "https://trust-pix-h.santander.com.br/oauth/token" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken) ? "https://trust-pix.santander.com.br/oauth/token" : _carteira.ContaCorrente.UrlPixToken;
            }
        }

        /// <summary>
        /// The service base address is chosen the same way: the test address, else the account's
        /// UrlPix, else the default live address. Url_Services passes it to
        /// property.FormatParameters.
        /// </summary>
        private string url { get { return _bank.IsHomologacao ? "https://trust-pix-h.santander.com.br/api/v1" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix) ? "https://trust-pix.santander.com.br/api/v1" : _carteira.ContaCorrente.UrlPix; } }

        private string chave_dict_homolog
        {
            get
            {
                return "11222333000181";
            }
        }

        public string chave_dict
        {
            get
            {
                // In live mode the wallet's own DICT key is returned, and a missing wallet throws;
                // test mode always gets the fixed key.
                return !_bank.IsHomologacao ? _carteira.ChaveDict : chave_dict_homolog;
            }
        }

        private Proxy.Proxy_Parametro _bank;
        /// <summary>
        /// Set once by the constructor and null when no wallet matched; IsLiberado reports that
        /// state.
        /// </summary>
        private Proxy.Proxy_Carteira _carteira;
        public enum_DW_Bancos id { get { return enum_DW_Bancos.santander; } }

        public enum_DW_Status_Pix statusRemocao
        {
            get
            {
                return enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR;
            }
        }


        X509Certificate2 certificado
        {
            get
            {
                // The certificate is built whenever the account exists, not only when certificate
                // bytes are present, and is exportable.
                return (_carteira?.ContaCorrente != null) ? new X509Certificate2(_carteira.ContaCorrente.DigitalCertificate, _carteira.ContaCorrente.DigitalCertificateSenha, X509KeyStorageFlags.Exportable) : null;
            }
        }

        public IBanco_Santander(Proxy.Proxy_Parametro objParams)
        {
            _bank = objParams;
            // A wallet must match both the Pix operator and this bank's id; if several match, the
            // first one in TechPay is used.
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
            // A new token, scoped to TReq, is requested on every call before the service address
            // is built.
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

            // Unlike the Itau class, the certificate is attached in test mode too.
            if (certificado != null)
            {
                req.ClientCertificates.Add(certificado);
            }

            return req;
        }



        /// <summary>
        /// Nothing is generated here; the certificate property only reads what the wallet's account
        /// holds.
        /// </summary>
        public void GenerateCertificate()
        {


        }

        string Url_Auth<T>()
        {
            // grant_type and scope travel in the query string; only the client id and secret go in
            // the form body.
            return $"{url_OAuth}?grant_type=client_credentials&scope={typeof(T).GetAtr_Scope()}";
        }

        string Url_Services<T>(dynamic value, Dictionary<string, string> headers)
        {
            return property.FormatParameters<T>(url, value, headers);
        }
        Dictionary<string, string> GetCredentials<TReq>(dynamic value)
        {

            // The scope in the token URL depends on the request type, so each call asks for a
            // token for that type.
            var request = WebRequest.CreateHttp(this.Url_Auth<TReq>());

            if (certificado != null)
            {
                request.ClientCertificates.Add(certificado);
            }


            var data = new Dictionary<string, string>
            {
                { "client_id", client_id },
                { "client_secret", client_secret }
            };

            RestHelper restHelper = new RestHelper(_bank);

            // The form body carries only the id and secret; if this call yields null, reading
            // access_token on the next line throws a NullReferenceException.
            var cred = restHelper.WsPix_Request<Credenciais, Credenciais>(request, enum_ContentTypeWs.FORMDATA, null, null, data, false);


            // The service request gets only the bearer header; no extra bank headers are added.
            return new Dictionary<string, string>() { { "Authorization", "Bearer " + cred.access_token } };
        }
    }
}
