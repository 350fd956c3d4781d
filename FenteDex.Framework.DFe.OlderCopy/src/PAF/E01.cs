/*
 * Serialization root Estoque pairing an Xml string with the E02 stock content nested under it.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    [XmlRootAttribute("Estoque")]
    public class E01
    {
        [XmlElement()]
        public string Xml { get; set; }

        [XmlElement()]
        public E02 Estoque { get; set; }
    }
}
