/*
 * Wraps one long Ie value, written as an Ie child element when E04 serializes its Estabelecimento
 * element.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.PAF
{
    #region :: DATA ::
    [System.Serializable]
    public class EE
    {
        [System.Xml.Serialization.XmlElement()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(20)]
        public long Ie { get; set; }
    }
    #endregion
}
