/*
 * Pairs a convoy vessel code with a barge identification, each written as its own element in plain
 * text.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfEmbComb
    {
        [XmlElement("cEmbComb")]
        public string CodigoEmbarcacaoComboio { get; set; }

        [XmlElement("xBalsa")]
        public string IdentificacaoBalsa { get; set; }
    }
}
