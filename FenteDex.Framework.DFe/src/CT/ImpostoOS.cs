/*
 * Extends BaseImposto with the CT-e OS tax groups: ICMS, federal tax values in infTribFed, and
 * IBSCBS.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class ImpostoOS : BaseImposto
    {
        [XmlElement("ICMS")]
        public IcmsOS Icms { get; set; }

        [XmlElement("infTribFed")]
        public infTribFed infTribFed { get; set; }

        [XmlElement("IBSCBS")]
        public ImpostoIBSCBS IBSCBS { get; set; }
    }
}
