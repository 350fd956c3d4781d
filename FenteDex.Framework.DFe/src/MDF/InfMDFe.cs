/*
 * Describes an MDF-e referenced within an unloading municipality: its access key, a redelivery
 * flag, and the shared transport unit and dangerous product lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfMDFe
    {
        [XmlElement("chMDFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("indReentrega")]
        public string IndicadorReentrega { get; set; }

        [XmlElement("infUnidTransp")]
        public List<Base_UnidadeTransporte> UnidadesTransporte { get; set; }

        [XmlElement("peri")]
        public List<Base_ProdutosPerigosos> ProdutosPerigosos { get; set; }


    }
}
