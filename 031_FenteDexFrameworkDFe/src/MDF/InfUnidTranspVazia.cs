using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Empty transport unit; element names are taken from the cargo-unit variant.
    /// </summary>
    public class InfUnidTranspVazia
    {
        [XmlElement("idUnidCargaVazia")]
        public string IdentificacaoUnidadeCarga { get; set; }

        [XmlElement("tpUnidCargaVazia")]
        public string TipoUnidadeCarga { get; set; }
    }
}
