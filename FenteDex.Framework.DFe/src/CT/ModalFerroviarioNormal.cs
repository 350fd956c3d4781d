using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Rail mode details, placed in the document through the shared BaseModalTransporte type.
    /// </summary>
    public class ModalFerroviarioNormal : BaseModalTransporte
    {
        /// <summary>
        /// Tipo de tráfego
        /// [0] Próprio
        /// [1] Mútuo
        /// </summary>
        [XmlElement("tpTraf")]
        public string TipoTrafego { get; set; }

        /// <summary>
        /// Mutual traffic group; a null value omits the element, which fits own traffic in
        /// TipoTrafego.
        /// </summary>
        [XmlElement("trafMut")]
        public InformacoesTrafegoMutuo TrafegoMutuo { get; set; }

        /// <summary>
        /// Fluxo Ferroviário
        /// </summary>
        [XmlElement("fluxo")]
        public string Fluxo { get; set; }
    }
}
