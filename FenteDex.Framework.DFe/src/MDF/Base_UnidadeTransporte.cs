/*
 * Describes a transport unit that nests its own seals and the cargo units it carries. Each list
 * maps to repeated sibling elements with no wrapper element around them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Base_UnidadeTransporte
    {
        [XmlElement("tpUnidTransp")]
        public string Tipo { get; set; }

        [XmlElement("idUnidTransp")]
        public string Identificacao { get; set; }

        [XmlElement("lacUnidTransp")]
        public List<Base_Lacres> Lacres { get; set; }

        [XmlElement("infUnidCarga")]
        public List<Base_UnidadeTransporte_UnidadeCarga> UnidadesCarga { get; set; }

        /// <summary>
        /// Prorated quantity, kept as unparsed text.
        /// </summary>
        [XmlElement("qtdRat")]
        public string QuantidadeRateada { get; set; }
    }
}
