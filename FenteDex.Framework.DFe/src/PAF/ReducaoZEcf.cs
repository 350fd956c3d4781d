/*
 * Mirrors the Estoque envelope for a ReducaoZ submission: Z01 wraps a Z02 carrying a Versao
 * attribute, a Mensagem body and a Signature string. Unlike E01, Z01 writes Xml as an attribute of
 * the ReducaoZ root rather than as a child element.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.PAF
{
    #region :: ENVIO ::
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("ReducaoZ")]
    public class Z01
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Xml { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public Z02 ReducaoZ { get; set; }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("ReducaoZ")]
    public class Z02
    {
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(10)]
        public string Versao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public Z04 Mensagem { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string Signature { get; set; }
    }

    #endregion
}
