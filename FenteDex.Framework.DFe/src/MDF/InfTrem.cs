/*
 * Holds train data for the rail modal: prefix, date-time, origin, destination and loaded wagon
 * count. All are text as written in the XML, with no date or number parsing.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfTrem
    {
        [XmlElement("xPref")]
        public string Prefixo { get; set; }

        [XmlElement("dhTrem")]
        public string DataHora { get; set; }

        [XmlElement("xOri")]
        public string Origem { get; set; }

        [XmlElement("xDest")]
        public string Destino { get; set; }

        [XmlElement("qVag")]
        public string QtdeVagoesCarregados { get; set; }
    }
}
