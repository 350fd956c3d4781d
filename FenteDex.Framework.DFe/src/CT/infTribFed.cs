/*
 * Carries the federal tax amounts of a CT-e OS (PIS, COFINS, IR, INSS, CSLL) as strings, so number
 * formatting is left to the caller.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class infTribFed
    {
        [XmlElement("vPIS")]
        public string ValorPis { get; set; }

        [XmlElement("vCOFINS")]
        public string ValorCofins { get; set; }

        [XmlElement("vIR")]
        public string ValorImpostoRenda { get; set; }

        [XmlElement("vINSS")]
        public string ValorInss { get; set; }

        [XmlElement("vCSLL")]
        public string ValorCsll { get; set; }
    }
}
