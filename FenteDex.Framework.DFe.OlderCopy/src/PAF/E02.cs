/*
 * Signed envelope for the stock report: Versao is an attribute, Mensagem (E04) and Signature are
 * child elements. StringLength only informs validators; XmlSerializer ignores it.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    [XmlRoot("Estoque")]
    public class E02
    {
        [XmlAttribute()]
        [StringLength(10)]
        public string Versao { get; set; }

        [XmlElement()]
        public E04 Mensagem { get; set; }

        [XmlElement()]
        public string Signature { get; set; }
    }
}
