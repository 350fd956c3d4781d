/*
 * Signed envelope mirroring E02 for the ReducaoZ report: Versao is an attribute, Mensagem (Z04)
 * and Signature are elements, and it uses the same XmlRoot name as Z01.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    [XmlRoot("ReducaoZ")]
    public class Z02
    {
        [XmlAttribute()]
        [StringLength(10)]
        public string Versao { get; set; }

        [XmlElement()]
        public Z04 Mensagem { get; set; }

        [XmlElement()]
        public string Signature { get; set; }
    }
}
