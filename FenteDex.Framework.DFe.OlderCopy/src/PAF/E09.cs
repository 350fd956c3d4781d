/*
 * Stock data block: a DataReferencia string limited by StringLength to 10 characters, followed by
 * the E11 product container.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    public class E09
    {
        [XmlElement()]
        [StringLength(10)]
        public string DataReferencia { get; set; }

        [XmlElement()]
        public E11 Produtos { get; set; }
    }
}
