/*
 * Holds one seal number, used by the seal lists at several levels of the manifest model.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Base_Lacres
    {
        [XmlElement("nLacre")]
        public string Numero { get; set; }
    }
}
