/*
 * Holds the manifest's QR code text. MDFeRoot places this block beside the body, not inside it.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    public class MDFeInfSupl
    {
        /* =====================================================================
         * Infomações Suplementares
         * ===================================================================== */
        [XmlElement("qrCodMDFe")]
        public string QrCode { get; set; }
    }
}
