/*
 * Stock message body grouping the establishment (EE), the PafEcf record (PE) and the stock data
 * (E09) as child elements.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    public class E04
    {
        [XmlElement()]
        public EE Estabelecimento { get; set; }

        [XmlElement()]
        public PE PafEcf { get; set; }

        [XmlElement()]
        public E09 DadosEstoque { get; set; }
    }
}
