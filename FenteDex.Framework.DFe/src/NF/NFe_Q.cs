/*
 * Models the PIS group of an item. Four empty PIS_Base subclasses serialize as PISAliq, PISQtde,
 * PISNT or PISOutr, and GetPISData returns whichever one is filled.
 */
namespace FenteDex.Framework.DFe.NF
{
    public class NFe_Q02 : PIS_Base
    {
    }

    public class NFe_Q03 : PIS_Base
    {
    }

    public class NFe_Q04 : PIS_Base
    {
    }

    public class NFe_Q05 : PIS_Base
    {
    }

    public class NFe_Q
    {
        [System.Xml.Serialization.XmlElement("PISAliq")]
        public NFe_Q02 Q02 { get; set; }

        [System.Xml.Serialization.XmlElement("PISQtde")]
        public NFe_Q03 Q03 { get; set; }

        [System.Xml.Serialization.XmlElement("PISNT")]
        public NFe_Q04 Q04 { get; set; }

        [System.Xml.Serialization.XmlElement("PISOutr")]
        public NFe_Q05 Q05 { get; set; }

        /// <summary>
        /// Returns the first non-null variant in Q02-to-Q05 order, or null when none is set; with
        /// Q03 and Q05 both set, Q03 is returned.
        /// </summary>
        public PIS_Base GetPISData()
        {
            if (Q02 != null)
                return Q02;
            if (Q03 != null)
                return Q03;
            if (Q04 != null)
                return Q04;
            if (Q05 != null)
                return Q05;
            return null;
        }
    }
}
