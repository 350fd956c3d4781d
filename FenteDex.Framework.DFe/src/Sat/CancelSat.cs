/*
 * Declares the CFeCanc root, which holds an infCFe element typed CancSat_A and a Signature element
 * named after its property, plus CancSat_Z03, a pair of xCampo and xTexto texts.
 */
using System.Xml.Serialization;
using System;
namespace FenteDex.Framework.DFe.Sat
{
    #region :: CANCELAMENTO ::

    public class CancSat_Z03
    {
        [XmlElement("xCampo")]
        public string xCampo { get; set; }

        [XmlElement("xTexto")]
        public string xTexto { get; set; }
    }

    [Serializable]
    [XmlRoot("CFeCanc")]
    public class Sat_Root_Cancelamento
    {
        [XmlElement("infCFe")]
        public CancSat_A Sat { get; set; }

        public string Signature { get; set; }
    }

    #endregion
}
