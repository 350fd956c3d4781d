/*
 * Maps one empty transport unit to two child elements, its identifier and its type, both plain
 * strings.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Empty transport unit.
    /// </summary>
    public class InfUnidTranspVazia
    {
        [XmlElement("idUnidTranspVazia")]
        public string IdentificacaoUnidadeCarga { get; set; }

        [XmlElement("tpUnidTranspVazia")]
        public string TipoUnidadeCarga { get; set; }
    }
}
