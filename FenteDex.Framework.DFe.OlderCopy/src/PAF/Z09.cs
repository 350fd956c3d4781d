/*
 * Ecf block holding the NumeroFabricacao string and the report data in Z11.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    public class Z09
    {
        [XmlElement()]
        public string NumeroFabricacao { get; set; }

        [XmlElement()]
        public Z11 DadosReducaoZ { get; set; }
    }
}
