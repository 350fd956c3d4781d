/*
 * Calls a SOAP license service. Each public method fills a request object, and SendIntegration
 * serializes it inside a SOAP envelope and posts it to the URL the context supplies. GetReturn
 * then pulls the matching response element out of the reply and deserializes it. The classes at
 * the end map the request and response elements in the service namespace, so their element names
 * must match what the service sends and expects. No state is kept between calls.
 */
using System.Net;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.Model;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using static FenteDex.Framework.CommonsBase.BaseController;
using DateTime = System.DateTime;
using System;
using System.Security.Cryptography;
using System.Xml.Linq;
using static System.Net.WebRequestMethods;

namespace FenteDex.Framework.CommonsBase
{
    public static class BeltaDex_WsLicense
    {
        /// <summary>
        /// Posts the transaction code and the current expiry date, then returns newExpirateDate
        /// from the reply. The GetNewExpirateDateResult flag is deserialized but never checked
        /// here.
        /// </summary>
        public static DateTime FN_NewExpirateDate(ContextModel Context, long lTransaction, DateTime dtExpirate)
        {
            GetNewExpirateDate values = new GetNewExpirateDate() { transactionCode = lTransaction, currentExpirateDate = dtExpirate };
            return GetReturn<GetNewExpirateDateResponse>(SendIntegration<string>(Context.GetUrlLicense(), "GetNewExpirateDate", values)).newExpirateDate;
        }

        /// <summary>
        /// Returns the service's code unchanged. Callers should read sResponse only when the result
        /// is zero or below, because positive codes leave it empty.
        /// </summary>
        public static long FN_Authenticate(ContextModel Context, BaseController.enum_SysLicense eSys, string cnpj, out string sResponse)
        {
            sResponse = string.Empty;

            Authenticate values = new Authenticate() { CNPJ = cnpj, SecurityKEY = "Services", SoftwareID = (int)eSys };
            AuthenticateResponse result = GetReturn<AuthenticateResponse>(SendIntegration<string>(Context.GetUrlLicense(), "Authenticate", values));

            // Zero or negative codes get a text with the code prefixed. For example, -1 yields "-1
            // - " followed by its message, and a code whose text is empty, such as -3, yields just
            // "-3 - ".
            if (result.AuthenticateResult <= 0)
            {
                switch (result.AuthenticateResult)
                {
                    case -1:
                        sResponse = "CNPJ Invalido (Não cadastrado)";
                        break;
                    case -2:
                        sResponse = "Software Invalido (Não esta marcado para cliente/).";
                        break;
                    case -4:
                        sResponse = "Falha no CNPj do Cliente (Desativado / Marcado como Cliente / Inadimplente).";
                        break;
                    case -5:
                        sResponse = "Sistema indisponivel, carencia utilizada (Entre em contato com FenteDex).";
                        break;
                    case 0:
                        sResponse = "";
                        break;
                    case -6:
                        sResponse = "";
                        break;
                    case -7:
                        sResponse = "";
                        break;
                    case -3:
                        sResponse = "";
                        break;
                    default:
                        sResponse = "Não identificado.";
                        break;
                }
                sResponse = $"{result.AuthenticateResult} - {sResponse}";
            }

            return result.AuthenticateResult;
        }

        /// <summary>
        /// Parses the whole SOAP reply as a string and finds the first descendant whose name is the
        /// root name the helper derives from T, in the service namespace. It then deserializes only
        /// that element, so the envelope and body wrappers are skipped.
        /// </summary>
        static T GetReturn<T>(string sValue)
        {
            XElement doc = XElement.Parse(sValue);
            // The namespace here must match the one in the XmlRoot attributes below, or no
            // descendant is found.
            XName xmlns = XName.Get(InfraStandard.Commons.Extensions.xml.ToNameRootClass(typeof(T)).Trim(), "http://www.license-service.example/");
            return (T)InfraStandard.Commons.XmlHandler.UnSerializer(doc.Descendants(xmlns).FirstOrDefault().ToString(), typeof(T));
        }

        /// <summary>
        /// Wraps the serialized request object as the only child of soap:Body and posts the
        /// envelope text. Callers pass string for T so that GetReturn receives the raw reply.
        /// </summary>
        static T SendIntegration<T>(string url, string method, object values)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XElement envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", "http://schemas.xmlsoap.org/soap/envelope/"));
            envelope.Add(new XElement(soap + "Body", XElement.Parse(InfraStandard.Commons.XmlHandler.DoSerializer(values, string.Empty))));

            // The SOAPAction header is the service namespace followed by the method name, for
            // example ending in "Authenticate".
            Dictionary<string, string> headers = new Dictionary<string, string>()
            {
                { "SOAPAction", "http://www.license-service.example/" + method}
            };

            return InfraStandard.Commons.RestHelper.RestHelper.PostResponse<T>(url, string.Empty, envelope.ToString(), headers);
        }
    }

    /// <summary>
    /// The request also declares a newExpirateDate element, which FN_NewExpirateDate leaves at its
    /// default value.
    /// </summary>
    [XmlRoot(ElementName = "GetNewExpirateDate", Namespace = "http://www.license-service.example/")]
    public class GetNewExpirateDate
    {
        [XmlElement(ElementName = "transactionCode")]
        public long transactionCode { get; set; }
        [XmlElement(ElementName = "currentExpirateDate")]
        public DateTime currentExpirateDate { get; set; }
        [XmlElement(ElementName = "newExpirateDate")]
        public DateTime newExpirateDate { get; set; }
    }

    [XmlRoot(ElementName = "GetNewExpirateDateResponse", Namespace = "http://www.license-service.example/")]
    public class GetNewExpirateDateResponse
    {
        [XmlElement(ElementName = "GetNewExpirateDateResult")]
        public bool GetNewExpirateDateResult { get; set; }
        [XmlElement(ElementName = "newExpirateDate")]
        public DateTime newExpirateDate { get; set; }
    }

    /// <summary>
    /// SoftwareID carries the integer value of the enum_SysLicense member passed to
    /// FN_Authenticate.
    /// </summary>
    [XmlRoot(ElementName = "Authenticate", Namespace = "http://www.license-service.example/")]
    public class Authenticate
    {
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }
        [XmlElement(ElementName = "SoftwareID")]
        public int SoftwareID { get; set; }
        [XmlElement(ElementName = "SecurityKEY")]
        public string SecurityKEY { get; set; }
    }

    [XmlRoot(ElementName = "AuthenticateResponse", Namespace = "http://www.license-service.example/")]
    public class AuthenticateResponse
    {
        [XmlElement(ElementName = "AuthenticateResult")]
        public int AuthenticateResult { get; set; }
    }
}
