/*
 * Wraps the infDoc content as a list of unloading municipalities, one MunicipioDescarga entry for
 * each infMunDescarga element, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Documentos
    {
        /* =====================================================================
          * Documentos
          * ===================================================================== */
        [XmlElement("infMunDescarga")]
        public List<MunicipioDescarga> MunicipioDescarga { get; set; }
    }
}
