using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Loading terminal code and name.
    /// </summary>
    public class InfTerminal
    {
        [XmlElement("cTermCarreg")]
        public string CodigoTerminal { get; set; }

        [XmlElement("xTermCarreg")]
        public string NomeTerminal { get; set; }
    }

    /// <summary>
    /// Unloading terminal code and name.
    /// </summary>
    public class InfTerminalDescarreg
    {
        [XmlElement("cTermDescarreg")]
        public string CodigoTerminal { get; set; }

        [XmlElement("xTermDescarreg")]
        public string NomeTerminal { get; set; }
    }
}
