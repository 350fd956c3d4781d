/*
 * Wraps protocol details in a protMDFe element with a version attribute. It is used inside
 * mdfeProc and in both the receipt and the situation replies.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("protMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class protMDFe_Root
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("infProt")]
        public protMDFe_Inf infProt { get; set; }


    }
}
