/*
 * Holds two lists of the same Z24_25 type, serialized as repeated Produto and Servico elements
 * respectively.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    #endregion

    [Serializable()]
    public class Z23
    {
        [XmlElement()]
        public List<Z24_25> Produto { get; set; }

        [XmlElement()]
        public List<Z24_25> Servico { get; set; }
    }
}
