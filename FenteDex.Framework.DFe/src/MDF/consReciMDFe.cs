/*
 * Serializes to a consReciMDFe root in the MDF-e namespace, carrying the version attribute,
 * environment and receipt number for a receipt query.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("consReciMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class consReciMDFe
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }


        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("nRec")]
        public string Recibo { get; set; }
    }
}
