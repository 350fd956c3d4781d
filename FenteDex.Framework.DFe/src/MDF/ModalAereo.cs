/*
 * Maps the air modal body, chosen when the modal element is aereo. Flight date and codes are kept
 * as raw strings, with no date parsing.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class ModalAereo : BaseModalTransporte
    {
        [XmlElement("nac")]
        public string Nacionalidade { get; set; }

        [XmlElement("matr")]
        public string Matricula { get; set; }

        [XmlElement("nVoo")]
        public string NumeroVoo { get; set; }

        [XmlElement("cAerEmb")]
        public string AeroportoEmbarque { get; set; }

        [XmlElement("cAerDes")]
        public string AeroportoDestino { get; set; }

        [XmlElement("dVoo")]
        public string DataVoo { get; set; }
    }
}
