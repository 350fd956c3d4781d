using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Multimodal mode details, placed in the document through BaseModalTransporte.
    /// </summary>
    public class ModalMultimodalNormal : BaseModalTransporte
    {
        /// <summary>
        /// Código de Operação Transporte Multimodal - COTM
        /// </summary>
        [XmlElement("COTM")]
        public string NumeroCertificadoOperador { get; set; }

        /// <summary>
        /// Conhecimento Negociável
        /// </summary>
        [XmlElement("indNegociavel")]
        public string IndicadorNegociavel { get; set; }

        /// <summary>
        /// Insurance group; a null value leaves out the seg element.
        /// </summary>
        [XmlElement("seg")]
        public SeguroMultimodal Seguro { get; set; }
    }
}
