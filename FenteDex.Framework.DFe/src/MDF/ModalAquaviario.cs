/*
 * Extends BaseModalTransporte with the water mode data for XmlSerializer. Codes, names and numbers
 * are strings, each written as a single element. Terminals, convoy vessels and empty units are
 * lists, written as repeated sibling elements with no wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Water mode details; most lists are optional and stay null when absent.
    /// </summary>
    public class ModalAquaviario : BaseModalTransporte
    {
        [XmlElement("irin")]
        public string IrinDoNavio { get; set; }

        [XmlElement("tpEmb")]
        public string CodigoTipoEmbarcacao { get; set; }

        [XmlElement("cEmbar")]
        public string CodigoEmbarcacao { get; set; }

        [XmlElement("xEmbar")]
        public string NomeEmbarcacao { get; set; }

        [XmlElement("nViag")]
        public string NumeroViagem { get; set; }

        [XmlElement("cPrtEmb")]
        public string CodigoPortoEmbarque { get; set; }

        [XmlElement("cPrtDest")]
        public string CodigoPortoDestino { get; set; }

        /// <summary>
        /// A single string, so only one transshipment port can be written.
        /// </summary>
        [XmlElement("prtTrans")]
        public string PortoTransbordo { get; set; }

        [XmlElement("tpNav")]
        public string TipoNavegacao { get; set; }

        /// <summary>
        /// Each InfTerminal item becomes its own infTermCarreg element; a null or empty list writes
        /// none.
        /// </summary>
        [XmlElement("infTermCarreg")]
        public List<InfTerminal> InfTerminalCarregamento { get; set; }

        [XmlElement("infTermDescarreg")]
        public List<InfTerminalDescarreg> InfTerminalDescarregamento { get; set; }

        [XmlElement("infEmbComb")]
        public List<InfEmbComb> InfEmbarcacaoComboio { get; set; }

        /// <summary>
        /// Uses InfUnidCargaVazia, a type distinct from the infUnidTranspVazia list below.
        /// </summary>
        [XmlElement("infUnidCargaVazia")]
        public List<InfUnidCargaVazia> InfUnidadeCarga { get; set; }

        /// <summary>
        /// Holds idUnidTranspVazia and tpUnidTranspVazia, as InfUnidTranspVazia declares.
        /// </summary>
        [XmlElement("infUnidTranspVazia")]
        public List<InfUnidTranspVazia> InfUnidadeTransporte { get; set; }
    }
}
