/*
 * Holds one wagon entry of the rail modal, repeated as vag elements under ModalFerroviario.
 * Weights, sequence number and useful tonnage stay strings, so decimal separators and precision
 * pass through exactly as in the XML.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfVagao
    {
        [XmlElement("pesoBC")]
        public string PesoBC_Frete { get; set; }

        [XmlElement("pesoR")]
        public string PesoReal { get; set; }

        [XmlElement("tpVag")]
        public string TipoVagao { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("nVag")]
        public string NumeroVagao { get; set; }

        [XmlElement("nSeq")]
        public string NumeroSequencia { get; set; }

        [XmlElement("TU")]
        public string ToneladaUtil { get; set; }
    }

}
