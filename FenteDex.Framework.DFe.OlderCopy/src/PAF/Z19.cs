/*
 * Because of XmlElement, each Z20 becomes a repeated TotalizadorParcial element with no wrapper.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    #endregion

    [Serializable()]
    public class Z19
    {
        [XmlElement()]
        public List<Z20> TotalizadorParcial { get; set; }
    }
}
