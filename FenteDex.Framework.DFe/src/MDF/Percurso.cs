/*
 * Holds one state crossed along the route, one UFPer element per entry.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Percurso
    {
        [XmlElement("UFPer")]
        public string UfPercurso { get; set; }
    }
}
