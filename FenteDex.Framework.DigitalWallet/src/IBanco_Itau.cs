/*
 * Implements IBanco for the Pix wallet whose eBanco is enum_DW_Bancos.itau. It calls the bank's
 * Pix receiving API with OAuth client credentials and, outside IsHomologacao, mutual TLS using the
 * wallet's digital certificate. The constructor selects the matching Proxy_Carteira, and the
 * properties switch between sandbox and production values based on it. Ws_Request first calls
 * GetCredentials for a bearer token, then builds an HttpWebRequest to the formatted service URL
 * with those headers and the certificate. GenerateCertificate requests or renews that certificate
 * and stores the bank's answer in CertificateCrtReceive.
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
    public class IBanco_Itau : IBanco
    {
        private string client_id
        {
            get
            {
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
                // In production a null or empty UrlPixToken falls back to the default token
                // endpoint, so the per-account override is optional.
                return _bank.IsHomologacao ? "https://api.itau.com.br/sandbox/api/oauth/token" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPixToken) ? "https://sts.itau.com.br/api/oauth/token" : _carteira.ContaCorrente.UrlPixToken;
            }
        }

        private string url_Certificado
        {
            get
            {
                return "https://sts.itau.com.br/seguranca/v1/certificado";
            }
        }

        /// <summary>
        /// Same fallback as url_OAuth: a null or empty UrlPix in production selects the default
        /// service base.
        /// </summary>
        private string url { get { return _bank.IsHomologacao ? "https://api.itau.com.br/sandbox/pix_recebimentos/v2" : string.IsNullOrEmpty(_carteira.ContaCorrente.UrlPix) ? "https://api.itau.com.br/pix_recebimentos/v2" : _carteira.ContaCorrente.UrlPix; } }

        private string chave_dict_homolog
        {
            get
            {
                return "7d9f0335-8dcc-4054-9bf9-0dbd61d36906";
            }
        }

        public string chave_dict
        {
            get
            {
                return !_bank.IsHomologacao ? _carteira.ChaveDict : chave_dict_homolog;
            }
        }

        private Proxy.Proxy_Parametro _bank;
        private Proxy.Proxy_Carteira _carteira;
        public enum_DW_Bancos id { get { return enum_DW_Bancos.itau; } }

        public enum_DW_Status_Pix statusRemocao
        {
            get
            {
                return enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR;
            }
        }


        private X509Certificate2 certificado
        {
            get
            {
                // Builds a new X509Certificate2 from the stored bytes and password on every read.
                // It returns null when the wallet, account or certificate is missing, and the
                // callers check for that null before attaching it.
                return (_carteira?.ContaCorrente?.DigitalCertificate != null) ? new X509Certificate2(_carteira.ContaCorrente.DigitalCertificate, _carteira.ContaCorrente.DigitalCertificateSenha) : null;
            }
        }

        public IBanco_Itau(Proxy.Proxy_Parametro objParams)
        {
            _bank = objParams;
            // Same selection as the other banks: the first Pix entry for this id. A null result
            // makes IsLiberado false.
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
            // Every request first makes its own OAuth round trip, because no token is cached
            // between calls.
            var headers = GetCredentials();

            if (headers == null)
                throw new InvalidOperationException("Não foi possivel obter as credenciais de autenticação!");

            // The URL is formatted from the base url using the request type TReq, the value and
            // the auth headers.
            var req = WebRequest.CreateHttp(this.Url_Services<TReq>(value, headers));


            if (headers != null)
            {
                foreach (var item in headers)
                {
                    req.Headers.Add(item.Key, item.Value);
                }
            }

            // The client certificate is attached only in production, so sandbox service requests
            // are sent without it.
            if (!_bank.IsHomologacao && certificado != null)
            {
                req.ClientCertificates.Add(certificado);
            }

            return req;
        }

        public void GenerateCertificate()
        {
            // In IsHomologacao mode nothing is requested or validated.
            if (!_bank.IsHomologacao)
            {
                RestHelper _restHelper = new RestHelper(_bank);

                // With neither a stored certificate nor a signing request there is nothing to
                // send, so it throws.
                if (certificado == null && string.IsNullOrEmpty(_carteira?.CertificateSignRequest))
                {
                    throw new InvalidOperationException("Certificado não encontrado, nem assinatura para CRIAR DINAMICAMENTE!\nFavor Reiniciar App...");
                }


                // No certificate but a signing request exists: posts the request as text to the
                // issuance path. It authorizes with ClientApplicationPix as the bearer value
                // rather than an OAuth token.
                if (certificado == null && !string.IsNullOrEmpty(_carteira?.CertificateSignRequest))
                {
                    _carteira.CertificateCrtReceive = _restHelper.Ws_RequestObj<string, string>(enum_Verbs.POST, enum_ContentTypeWs.TEXT, url_Certificado + "/solicitacao",
                                                _carteira.CertificateSignRequest,
                                                new Dictionary<string, string>()
                                                            {
                                                                {
                                                                    "Authorization",
                                                                    "Bearer " + _carteira.ContaCorrente.ClientApplicationPix
                                                                }
                                                            });

                }

                else if (certificado != null && _carteira.IsCertificateRenew)
                {
                    // An existing certificate marked IsCertificateRenew is renewed. It obtains
                    // OAuth headers, then posts the signing request to the renewal path with the
                    // current certificate attached.
                    var headers = GetCredentials();

                    var req = WebRequest.CreateHttp(url_Certificado + "/renovacao");

                    if (certificado != null)
                    {
                        req.ClientCertificates.Add(certificado);
                    }

                    _carteira.CertificateCrtReceive = _restHelper.Ws_Request<string, string>(req, enum_Verbs.POST, enum_ContentTypeWs.TEXT, _carteira.CertificateSignRequest, headers);
                }


                // A non-empty answer must start with "Secret:"; otherwise it throws and includes
                // the returned text. If neither branch ran, the previous CertificateCrtReceive is
                // checked as it is.
                if (!string.IsNullOrEmpty(_carteira.CertificateCrtReceive) && !_carteira.CertificateCrtReceive.StartsWith("Secret:"))
                    throw new InvalidOperationException("Solicitação de certificado ao banco ITAU incorreto, favor solicitar como:\n" +
                                                        "    * Utilizando o fluxo de autenticacao autenticação client credentials e mTLS.\n" +
                                                        "\n" +
                                                        "Assinatura ITAU Retornado: \n" + _carteira.CertificateCrtReceive);
            }

        }

        string Url_Services<T>(dynamic value, Dictionary<string, string> headers)
        {
            return property.FormatParameters<T>(url, value, headers);
        }
        Dictionary<string, string> GetCredentials()
        {
            // The token call attaches the certificate whenever one is stored, even in sandbox
            // mode, unlike Ws_Request.
            var oauth_req = WebRequest.CreateHttp(url_OAuth);

            var _restHelper = new RestHelper(_bank);


            if (certificado != null)
            {
                oauth_req.ClientCertificates.Add(certificado);
            }


            // Form-encoded body for the client_credentials grant, using the sandbox or production
            // credentials chosen by client_id and client_secret.
            Dictionary<string, string> dctBodyAuth = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", client_id },
                { "client_secret", client_secret }
            };

            // The same dictionary holds fixed flow and correlation IDs for the token call and is
            // then extended and returned, so service requests carry them too.
            Dictionary<string, string> headers_access_token = new Dictionary<string, string>()
            {
                { "x-itau-flowID", "1" },
                { "x-correlationID", "2" }
            };

            Credenciais cred = _restHelper.WsPix_Request<Credenciais, Credenciais>(oauth_req, enum_ContentTypeWs.FORMDATA, null, headers_access_token, dctBodyAuth, false);

            // The client id also serves as the API key header, and the issued token becomes the
            // bearer header. Ws_Request copies all four entries onto the service request.
            headers_access_token.Add("x-itau-apikey", client_id);
            headers_access_token.Add("Authorization", "Bearer " + cred.access_token);

            return headers_access_token;
        }
    }
}
