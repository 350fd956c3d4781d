/*
 * Maps the NF-e authorization reply (retEnviNFe) and its protocol (protNFe) from XML into plain
 * string properties for XmlSerializer. A reply can hold infRec, with a receipt number and average
 * time, and protNFe, whose infProt has the status, access key and protocol number. Elements
 * missing from the response leave their properties null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;

namespace FenteDex.Framework.DFe.NF
{
    public class protNFe_PR
    {
        /// <summary>
        /// Read from an attribute of infProt named after the property.
        /// </summary>
        [XmlAttribute]
        public String Id { get; set; }
        [XmlElement("tpAmb")]
        public String Ambiente { get; set; }
        [XmlElement("verAplic")]
        public String VersaoApp { get; set; }
        [XmlElement("chNFe")]
        public String ChaveAcesso { get; set; }
        [XmlElement("dhRecbto")]
        public String DataRecebimento { get; set; }
        [XmlElement("nProt")]
        public String Protocolo { get; set; }
        [XmlElement("digVal")]
        public String digVal { get; set; }
        [XmlElement("cStat")]
        public String CodigoStatus { get; set; }
        [XmlElement("xMotivo")]
        public String Resposta { get; set; }
        [XmlElement("cMsg")]
        public String CodigoStatus_MensagemSefaz { get; set; }
        [XmlElement("xMsg")]
        public String Resposta_MensagemSefaz { get; set; }
        [XmlElement("Signature")]
        public String Assinatura { get; set; }
    }

    /// <summary>
    /// Its XmlRoot applies only when protNFe is the document root. When nested in retEnviNFe, the
    /// element name comes from the Protocolo property's XmlElement.
    /// </summary>
    [Serializable]
    [XmlRoot("protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class protNFe_Root
    {
        [XmlAttribute]
        public String versao { get; set; }

        [XmlElement("infProt")]
        public protNFe_PR infProt { get; set; }
    }

    [Serializable]
    [XmlRoot("retEnviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retEnviNFe
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("tpAmb")]
        public String TipoAmbiente { get; set; }
        [XmlElement("verAplic")]
        public String VersaoAplicativo { get; set; }
        [XmlElement("cStat")]
        public String CodigoStatus { get; set; }
        [XmlElement("xMotivo")]
        public String Resposta { get; set; }
        [XmlElement("cUF")]
        public String CodigoUF { get; set; }
        [XmlElement("dhRecbto")]
        public String DataHoraRecebimento { get; set; }
        [XmlElement("infRec")]
        public infRec ReciboLote { get; set; }
        [XmlElement("protNFe")]
        public protNFe_Root Protocolo { get; set; }
        /// <summary>
        /// Has no mapping attribute, so the serializer treats it as an element named XmlRetorno.
        /// Replies without that element leave it null, and if it is set it is written out during
        /// serialization.
        /// </summary>
        public String XmlRetorno { get; set; }
    }

    public class infRec
    {
        [XmlElement("nRec")]
        public String Numero { get; set; }
        [XmlElement("tMed")]
        public String TempoMedio { get; set; }
    }
}
