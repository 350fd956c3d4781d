/*
 * Maps the consStatServ reply: status code, message, state, timestamps, average time and an
 * observation, all kept as strings, plus the versao attribute.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retConsStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retConsStatServ
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }
        
        /// <summary>
        /// 107 Servico em Operacao
        /// <br />108 Servico Paralisado Momentaneamente (curto prazo)
        /// <br />109 Servico Paralisado sem Previsao
        /// </summary>
        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        /// <summary>
        /// tMed arrives as text, so callers that need a number must parse it, and an absent element
        /// leaves it null.
        /// </summary>
        [XmlElement("tMed")]
        public string TempoMedio { get; set; }

        [XmlElement("dhRetorno")]
        public string DataHoraRetorno { get; set; }

        [XmlElement("xObs")]
        public string Observacao { get; set; }

        /// <summary>
        /// This is not XmlIgnore, so it maps to an XmlRetorno element, and it stays null when a
        /// reply lacks that element.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
