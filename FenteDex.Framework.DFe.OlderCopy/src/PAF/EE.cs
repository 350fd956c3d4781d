/*
 * Establishment record holding Ie as a long, so it is written as plain digits with no leading
 * zeros.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    public class EE
    {
        [XmlElement()]
        [StringLength(20)]
        public long Ie { get; set; }
    }
}
