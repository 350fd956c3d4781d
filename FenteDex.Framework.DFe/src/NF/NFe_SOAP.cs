/*
 * Maps a SOAP 1.2 envelope for NF-e web services. Header carries nfeCabecMsg with the data version
 * and state code, and Body carries the message payload in nfeDadosMsg as a single string.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.DFe.SignXml;

namespace FenteDex.Framework.DFe.NF
{
    [Serializable]
    [XmlRoot("Envelope", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    public class Envelop
    {
        [XmlElement("Header", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
        public Header Header { get; set; }
        [XmlElement("Body", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
        public Body Body { get; set; }
    }

    public class Header
    {
        /// <summary>
        /// The empty namespace means nfeCabecMsg and its children are written without the SOAP
        /// namespace that the envelope uses.
        /// </summary>
        [XmlElement("nfeCabecMsg", Namespace = "")]
        public nfeCabecMsg Cabecalho { get; set; }
    }

    public class Body
    {
        [XmlElement("nfeDadosMsg", Namespace = "")]
        public String Dados { get; set; }
    }

    public class nfeCabecMsg
    {
        [XmlElement("versaoDados", Namespace = "")]
        public String VersaoDados { get; set; }
        [XmlElement("cUF", Namespace = "")]
        public String UF { get; set; }
    }
}
