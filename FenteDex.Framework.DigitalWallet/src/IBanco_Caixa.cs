/*
 * Implements IBanco for the Pix wallet whose eBanco is enum_DW_Bancos.caixa. When IsHomologacao is
 * false, it reads the client credentials and DICT key from the matching Proxy_Carteira. The
 * constructor must run first because every property reads _bank and _carteira. IsLiberado reports
 * whether such a wallet was found. Ws_Request throws NotSupportedException, so callers cannot
 * build HTTP requests through this class.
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
    public class IBanco_Caixa : IBanco
    {
        private string client_id
        {
            get
            {
                // When IsHomologacao is false this dereferences _carteira.ContaCorrente with no
                // null check, so it requires IsLiberado to be true.
                return !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientIdPix : "";
            }
        }

        private string client_secret
        {
            get
            {
                return !_bank.IsHomologacao ? _carteira.ContaCorrente.ClientSecretPix : "";
            }
        }

        private string url_OAuth
        {
            get
            {
                return _bank.IsHomologacao ? "" : "";
            }
        }

        private string url
        {
            get
            {
                return _bank.IsHomologacao ? "" : "";
            }
        }

        private string chave_dict_homolog
        {
            get
            {
                return "";
            }
        }

        public string chave_dict
        {
            get
            {
                // Returns the wallet's ChaveDict in production and chave_dict_homolog otherwise.
                // In production _carteira must not be null.
                return !_bank.IsHomologacao ? _carteira.ChaveDict : chave_dict_homolog;
            }
        }

        private Proxy.Proxy_Parametro _bank;
        private Proxy.Proxy_Carteira _carteira;


        public enum_DW_Bancos id { get { return enum_DW_Bancos.caixa; } }

        public enum_DW_Status_Pix statusRemocao
        {
            get
            {
                return enum_DW_Status_Pix.REMOVIDA_PELO_USUARIO_RECEBEDOR;
            }
        }

        public IBanco_Caixa(Proxy.Proxy_Parametro objParams)
        {
            _bank = objParams;
            // Takes the first TechPay entry whose operator is Pix and whose bank equals this
            // class's id. If TechPay is null or nothing matches, _carteira stays null and
            // IsLiberado returns false.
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
            // Every call fails, and no request is built for this bank.
            throw new NotSupportedException();
        }

        public void GenerateCertificate()
        {


        }

        string Url_Auth<T>()
        {
            // Appends the client_credentials grant and a scope that GetAtr_Scope reads from the
            // type T.
            return $"{url_OAuth}?grant_type=client_credentials&scope={typeof(T).GetAtr_Scope()}";
        }

        string Url_Services<T>(dynamic value, Dictionary<string, string> headers)
        {
            // Passes the service base url, the request value and the headers to
            // property.FormatParameters.
            return property.FormatParameters<T>(url, value, headers);
        }







    }
}
