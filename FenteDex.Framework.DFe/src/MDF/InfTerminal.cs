using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Terminal code and name.
    /// </summary>
    public class InfTerminal
    {
        [XmlElement("cTermCarreg")]
        public string CodigoTerminal { get; set; }

        [XmlElement("xTermCarreg")]
        public string NomeTerminal { get; set; }
    }
}
