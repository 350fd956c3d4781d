using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Only the wrapper is shown here; the two lists serialize as repeated sibling elements with no
    /// container tag, because XmlElement is used rather than XmlArray.
    /// </summary>
    public class InformacoesDocumentos
    {
        /// <summary>
        /// [10000] Uma ocorrência para cada NF vinculada ao CTe
        /// </summary>
        [XmlElement("infNF")]
        public List<InformacoesNF> InformacoesNF { get; set; }

        /// <summary>
        /// [0100] Uma ocorrência para cada NFe vinculada
        /// </summary>
        [XmlElement("infNFe")]
        public List<InformacoesNFe> InformacoesNFe { get; set; }
    }
}
