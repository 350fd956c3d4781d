/*
 * Holds the total and partial quantities of a partial delivery, both kept as unparsed text.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfCTe_InfEntregaParcial
    {
        [XmlElement("qtdTotal")]
        public string QtdeTotal { get; set; }

        [XmlElement("qtdParcial")]
        public string Qtdeparcial { get; set; }
    }
}
