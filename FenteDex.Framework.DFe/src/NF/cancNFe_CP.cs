/*
 * Maps the cancNFe document: cancNFe_Root holds the versao attribute and an infCanc block,
 * cancNFe_CP, with the Id attribute and the cancellation fields; cancNFe_CR maps a retCancNFe root
 * that has no members.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    public class cancNFe_CP
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }

        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("nProt")]
        public string Protocolo { get; set; }

        [XmlElement("xJust")]
        public string Justificativa { get; set; }

        /// <summary>
        /// With no attribute, this maps to an element named Signature whose content is read and
        /// written as plain text.
        /// </summary>
        public string Signature { get; set; }
    }


    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "retCancNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class cancNFe_CR
    {
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("cancNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class cancNFe_Root
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("infCanc")]
        public cancNFe_CP Dados { get; set; }
    }
}
