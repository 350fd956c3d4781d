/*
 * Maps the retAdmCscNFCe reply: the operation status plus any number of dadosCsc entries, read
 * into a list of the same DadosCsc type the request uses.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retAdmCscNFCe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retAdmCscNFCe
    {
        public retAdmCscNFCe()
        {
            // Starting with an empty list means that a reply with no dadosCsc elements leaves
            // DadosCsc empty instead of null.
            this.DadosCsc = new List<DadosCsc>();
        }

        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("indOp")]
        public string TipoOperacao { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("dadosCsc")]
        public List<DadosCsc> DadosCsc { get; set; }

        public string XmlRetorno { get; set; }
    }
}
