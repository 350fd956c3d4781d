/*
 * Maps the rail modal body: one trem element, then repeated vag elements, one InfVagao per wagon.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class ModalFerroviario : BaseModalTransporte
    {
        [XmlElement("trem")]
        public InfTrem InfTrem { get; set; }

        [XmlElement("vag")]
        public List<InfVagao> InfVagoes { get; set; }
    }
}
