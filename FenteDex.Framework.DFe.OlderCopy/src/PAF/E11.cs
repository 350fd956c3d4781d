/*
 * With XmlElement on a list, each E12 is written as a repeated Produto element without a wrapper.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    #endregion

    [Serializable()]
    public class E11
    {
        [XmlElement()]
        public List<E12> Produto { get; set; }
    }
}
