using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Transport document entry with its units, hazardous goods and partial delivery data.
    /// </summary>
    public class InfCTe
    {
        [XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("SegCodBarra")]
        public string CodigoBarras { get; set; }

        [XmlElement("indReentrega")]
        public string IndicadorReentrega { get; set; }

        [XmlElement("infUnidTransp")]
        public List<Base_UnidadeTransporte> UnidadesTransporte { get; set; }

        [XmlElement("peri")]
        public List<Base_ProdutosPerigosos> ProdutosPerigosos { get; set; }

        /// <summary>
        /// Element name is lower-case here, like the others; it must match the layout exactly.
        /// </summary>
        [XmlElement("infEntregaParcial")]
        public List<InfCTe_InfEntregaParcial> InfEntregaParcial { get; set; }
    }
}
