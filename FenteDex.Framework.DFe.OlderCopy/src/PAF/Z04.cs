/*
 * Message body that shares EE and PE with E04 but carries the Ecf block (Z09) instead of stock
 * data.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    public class Z04
    {
        [XmlElement()]
        public EE Estabelecimento { get; set; }

        [XmlElement()]
        public PE PafEcf { get; set; }

        [XmlElement()]
        public Z09 Ecf { get; set; }
    }
}
