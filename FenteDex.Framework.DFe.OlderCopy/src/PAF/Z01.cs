/*
 * Root ReducaoZ wrapper: unlike in E01, its Xml string is an attribute, and Z02 holds the content.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    [XmlRootAttribute("ReducaoZ")]
    public class Z01
    {
        [XmlAttribute()]
        public string Xml { get; set; }

        [XmlElement()]
        public Z02 ReducaoZ { get; set; }
    }
}
