/*
 * Describes an unloading municipality and the transport documents delivered there. CT-e, NF-e and
 * MDF-e entries sit in three separate repeated-element lists, and a null list writes no elements
 * for that document kind.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class MunicipioDescarga
    {
        /* =====================================================================
          * Município de Decarga
          * ===================================================================== */
        [XmlElement("cMunDescarga")]
        public string Codigo { get; set; }

        [XmlElement("xMunDescarga")]
        public string Nome { get; set; }

        [XmlElement("infCTe")]
        public List<InfCTe> CTes { get; set; }

        [XmlElement("infNFe")]
        public List<InfNFe> Nfes { get; set; }

        [XmlElement("infMDFe")]
        public List<InfMDFe> Mdfes { get; set; }
    }
}
