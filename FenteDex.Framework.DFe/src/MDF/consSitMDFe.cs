/*
 * Serializes to a consSitMDFe root in the MDF-e namespace for a single manifest. It holds the
 * version attribute, environment, service text and the manifest's access key.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("consSitMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class consSitMDFe
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }


        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }

        [XmlElement("chMDFe")]
        public string ChaveAcesso { get; set; }
    }
}
