/*
 * Identifies an empty cargo unit by id and type, both plain text elements.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class InfUnidCargaVazia
    {
        [XmlElement("idUnidCargaVazia")]
        public string IdentificacaoUnidadeCarga { get; set; }

        [XmlElement("tpUnidCargaVazia")]
        public string TipoUnidadeCarga { get; set; }
    }
}
