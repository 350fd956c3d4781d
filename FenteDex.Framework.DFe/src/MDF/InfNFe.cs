/*
 * Describes an NF-e delivered in an unloading municipality. It has the same members as the CT-e
 * entry except partial delivery. Its transport unit and dangerous product lists reuse the shared
 * Base_ types, so a change to those types affects all three document entry kinds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfNFe
    {
        /* =====================================================================
         * Informações NFe
         * ===================================================================== */
        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("SegCodBarra")]
        public string CodigoBarras { get; set; }

        [XmlElement("indReentrega")]
        public string IndicadorReentrega { get; set; }

        [XmlElement("infUnidTransp")]
        public List<Base_UnidadeTransporte> UnidadesTransporte { get; set; }

        [XmlElement("peri")]
        public List<Base_ProdutosPerigosos> ProdutosPerigosos { get; set; }
    }
}
