/*
 * Describes a cargo unit inside a transport unit, with the same shape one level down: type,
 * identification, repeated seal elements and a prorated quantity, all as raw text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Base_UnidadeTransporte_UnidadeCarga
    {
        [XmlElement("tpUnidCarga")]
        public string Tipo { get; set; }

        [XmlElement("idUnidCarga")]
        public string Identificacao { get; set; }

        [XmlElement("lacUnidCarga")]
        public List<Base_Lacres> Lacres { get; set; }

        [XmlElement("qtdRat")]
        public string QuantidadeRateada { get; set; }
    }
}
