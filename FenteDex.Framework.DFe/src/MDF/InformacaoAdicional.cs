/*
 * Holds additional information for the tax authority and complementary text. Each element is
 * omitted when its property is null.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InformacaoAdicional
    {
        [XmlElement("infAdFisco")]
        public string InfAdicionalFisco { get; set; }

        [XmlElement("infCpl")]
        public string InfComplementar { get; set; }
    }
}
