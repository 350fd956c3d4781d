/*
 * Describes the waterway modal for XmlSerializer as a subclass of BaseModalTransporte, holding
 * vessel data as strings plus repeated barge and container entries. Balsas and Containeres are
 * lists under a plain XmlElement, so each barge and each container is its own sibling element.
 * Each Container in turn carries its list of seals and its documents block.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Modal Aquaviario.
    /// </summary>
    public class ModalAquaviarioNormal : BaseModalTransporte
    {
        /// <summary>
        /// The AFRMM base and added values are separate strings; no amount is computed here.
        /// </summary>
        [XmlElement("vPrest")]
        public string ValorBaseAFRMM { get; set; }

        [XmlElement("vAFRMM")]
        public string ValorAdicionaAFRMM { get; set; }

        [XmlElement("xNavio")]
        public string Navio { get; set; }

        [XmlElement("balsa")]
        public List<InformacoesBalsa> Balsas { get; set; }

        [XmlElement("nViag")]
        public string NumeroViagem { get; set; }

        [XmlElement("direc")]
        public string Direcao { get; set; }

        [XmlElement("irin")]
        public string IrinNavio { get; set; }

        [XmlElement("detCont")]
        public List<Container> Containeres { get; set; }
    }

    /// <summary>
    /// Informações das Balsas.
    /// </summary>
    public class InformacoesBalsa
    {
        [XmlElement("xBalsa")]
        public string Identificador { get; set; }
    }

    public class Container
    {
        [XmlElement("nCont")]
        public string Identificador { get; set; }

        [XmlElement("lacre")]
        public List<BaseLacre> Lacres { get; set; }

        [XmlElement("infDoc")]
        public InformacoesDocumentos Documentos { get; set; }
    }
}
