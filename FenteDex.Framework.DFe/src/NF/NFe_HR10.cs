/*
 * Maps NF-e event results to XML. procEventoNFe can bundle the event itself, the sent batch, a
 * single event reply and a batch reply. Replies use two parallel shapes for infEvento:
 * infEventoNFe, with properties named after the tags and reached through retEventoNFe, and HR11,
 * with descriptive names and reached through retEnvEventoNFe and HR09. Every section is optional,
 * and an absent element leaves its property null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;

namespace FenteDex.Framework.DFe.NF
{
    [Serializable]
    [XmlRoot(ElementName ="procEventoNFe",Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class procEventoNFe
    {
        [XmlAttribute]
        public String versao { get; set; }
        /// <summary>
        /// Reuses the request-side event classes, so an evento here is read with the same element
        /// names used when it is sent.
        /// </summary>
        [XmlElement("evento")]
        public EventoNFe Evento { get; set; }
        [XmlElement("envEvento")]
        public envEventoNFe EnvEvento { get; set; }
        [XmlElement("retEvento")]
        public retEventoNFe RetornoEvento { get; set; }
        [XmlElement("retEnvEvento")]
        public retEnvEventoNFe RetornoEnvEvento { get; set; }
        /// <summary>
        /// Has no mapping attribute, so it maps to an element literally named Signature in the
        /// root's namespace.
        /// </summary>
        public String Signature { get; set; }
    }

    [XmlRoot(ElementName ="retEvento",Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retEventoNFe
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("infEvento")]
        public infEventoNFe infEvento { get; set; }
        public String Signature { get; set; }
    }

    /// <summary>
    /// Differs from InfEventoNFe only by letter case, and C# treats the two as separate types. A
    /// bare XmlElement uses the property name as the tag, so each property must keep the exact tag
    /// spelling.
    /// </summary>
    public class infEventoNFe
    {
        [XmlAttribute]
        public String Id { get; set; }
        [XmlElement]
        public String tpAmb { get; set; }
        [XmlElement]
        public String verAplic { get; set; }
        [XmlElement]
        public String cOrgao { get; set; }
        [XmlElement]
        public String cStat { get; set; }
        [XmlElement]
        public String xMotivo { get; set; }
        [XmlElement]
        public String chNFe { get; set; }
        [XmlElement]
        public String tpEvento { get; set; }
        [XmlElement]
        public String xEvento { get; set; }
        [XmlElement]
        public String nSeqEvento { get; set; }
        [XmlElement]
        public String CNPJDest { get; set; }
        [XmlElement]
        public String CPFDest { get; set; }
        [XmlElement]
        public String dhRegEvento { get; set; }
        [XmlElement]
        public String nProt { get; set; }
    }

    [Serializable]
    [XmlRoot("retEnvEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retEnvEventoNFe
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("idLote")]
        public String Lote { get; set; }
        [XmlElement("tpAmb")]
        public String TipoAmbiente { get; set; }
        [XmlElement("verAplic")]
        public String VersaoAplicativo { get; set; }
        [XmlElement("cOrgao")]
        public String CodigoUF { get; set; }
        /// <summary>
        /// Typed as Int32, so the cStat text must parse as an integer or deserialization fails. A
        /// missing cStat leaves 0.
        /// </summary>
        [XmlElement("cStat")]
        public Int32 CodigoStatus { get; set; }
        [XmlElement("xMotivo")]
        public String Resposta { get; set; }
        /// <summary>
        /// The batch reply maps one retEvento, which is read into HR09 and its HR11 details.
        /// </summary>
        [XmlElement("retEvento")]
        public HR09 Retorno { get; set; }

        public String XmlRetorno { get; set; }
    }

    public class HR09
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("infEvento")]
        public HR11 Informacoes { get; set; }
    }

    public class HR11
    {
        [XmlElement("Id")]
        public String Identificador { get; set; }
        [XmlElement("tpAmb")]
        public String Ambiente { get; set; }
        [XmlElement("verAplic")]
        public String VersaoAplicativo { get; set; }
        [XmlElement("cOrgao")]
        public String CodigoUF { get; set; }
        /// <summary>
        /// Also Int32, like the batch-level cStat, so the event status and the batch status can be
        /// compared as numbers.
        /// </summary>
        [XmlElement("cStat")]
        public Int32 CodigoStatus { get; set; }
        [XmlElement("xMotivo")]
        public String Resposta { get; set; }
        [XmlElement("chNFe")]
        public String ChaveAcesso { get; set; }
        [XmlElement("tpEvento")]
        public String TipoEvento { get; set; }
        [XmlElement("xEvento")]
        public String DescricaoEvento { get; set; }
        [XmlElement("nSeqEvento")]
        public String Sequencial { get; set; }
        [XmlElement("CNPJDest")]
        public String CNPJDestinatario { get; set; }
        [XmlElement("CPFDest")]
        public String CPFDestinatario { get; set; }
        [XmlElement("emailDest")]
        public String EmailDestinatario { get; set; }
        [XmlElement("dhRegEvento")]
        public String DataHoraRegistro { get; set; }
        [XmlElement("nProt")]
        public String Protocolo { get; set; }
        [XmlElement("Signature")]
        public String Assinatura { get; set; }
    }
}
