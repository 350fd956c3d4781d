/*
 * Single-field record whose NumeroCredenciamento is a long, written by XmlSerializer as an element
 * containing plain digits.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    public class PE
    {
        [XmlElement()]
        [StringLength(15)]
        public long NumeroCredenciamento { get; set; }
    }
}
