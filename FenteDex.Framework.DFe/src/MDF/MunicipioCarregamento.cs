/*
 * Holds a loading municipality as code and name, one per infMunCarrega element in the
 * identification block.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class MunicipioCarregamento
    {
        [XmlElement("cMunCarrega")]
        public string Codigo { get; set; }

        [XmlElement("xMunCarrega")]
        public string Nome { get; set; }
    }
}
