/*
 * Serializes a service status request: a consStatServMDFe root in the MDF-e namespace with only a
 * version attribute, environment and service text.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("consStatServMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class consStatServMDFe
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }


    }
}
