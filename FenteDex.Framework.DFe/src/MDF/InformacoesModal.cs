/*
 * Carries the modal version attribute and a single modal body. The body's element name picks the
 * concrete BaseModalTransporte subclass when reading, and the runtime type picks the element name
 * when writing.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public abstract class BaseModalTransporte
    {
    }

    public class InformacoesModal
    {
        [XmlAttribute("versaoModal")]
        public string Versao { get; set; }

        /// <summary>
        /// Serializing a subclass not listed in these four attributes makes XmlSerializer throw.
        /// </summary>
        [XmlElement("rodo", typeof(ModalRodoviario))]
        [XmlElement("aereo", typeof(ModalAereo))]
        [XmlElement("aquav", typeof(ModalAquaviario))]
        [XmlElement("ferrov", typeof(ModalFerroviario))]
        public BaseModalTransporte ModalTransporte { get; set; }

    }
}
