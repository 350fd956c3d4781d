/*
 * Groups NFS-e service messages under one container so that a single object can carry whichever
 * request or reply is in use. NFSe_Root maps each operation to an element named after its
 * property. NFSe_Root1 does the same but places every element in a fixed NFS-e schema namespace.
 * Each operation class has its own XmlRoot for when it is serialized on its own; when it is nested
 * in a container, the property name or its XmlElement decides the tag instead.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NFS
{
    /// <summary>
    /// The properties carry no mapping attributes, so each becomes an element named like the
    /// property. Null ones are omitted, and if several are set they are all written in declaration
    /// order. Serialized directly, the root element is NFSe_Root with no namespace.
    /// </summary>
    [Serializable]
    public class NFSe_Root
    {
        public NFSe_CancelarNfseEnvio CancelarNfseEnvio { get; set; }
        public NFSe_CancelarNfseResposta CancelarNfseResposta { get; set; }
        public NFSe_ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; }
        public NFSe_ConsultarLoteRpsResposta ConsultarLoteRpsResposta { get; set; }
        public NFSe_ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio { get; set; }
        public NFSe_ConsultarNfseFaixaResposta ConsultarNfseFaixaResposta { get; set; }
        public NFSe_ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; }
        public NFSe_ConsultarNfseRpsResposta ConsultarNfseRpsResposta { get; set; }
        public NFSe_ConsultarNfseServicoPrestadoEnvio ConsultarNfseServicoPrestadoEnvio { get; set; }
        public NFSe_ConsultarNfseServicoPrestadoResposta ConsultarNfseServicoPrestadoResposta { get; set; }
        public NFSe_ConsultarNfseServicoTomadoEnvio ConsultarNfseServicoTomadoEnvio { get; set; }
        public NFSe_ConsultarNfseServicoTomadoResposta ConsultarNfseServicoTomadoResposta { get; set; }
        public NFSe_EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; }
        public NFSe_EnviarLoteRpsResposta EnviarLoteRpsResposta { get; set; }
        public NFSe_EnviarLoteRpsSincronoEnvio EnviarLoteRpsSincronoEnvio { get; set; }
        public NFSe_EnviarLoteRpsSincronoResposta EnviarLoteRpsSincronoResposta { get; set; }
        public NFSe_GerarNfseEnvio GerarNfseEnvio { get; set; }
        public NFSe_GerarNfseResposta GerarNfseResposta { get; set; }
        public NFSe_SubstituirNfseEnvio SubstituirNfseEnvio { get; set; }
        public NFSe_SubstituirNfseResposta SubstituirNfseResposta { get; set; }
    }

    /// <summary>
    /// Has the same twenty operation properties as NFSe_Root, but each element is qualified with
    /// the schema namespace. Incoming XML must use that namespace for deserialization to fill them.
    /// </summary>
    [Serializable]
    public class NFSe_Root1
    {
        [XmlElement("CancelarNfseEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_CancelarNfseEnvio CancelarNfseEnvio { get; set; }
        [XmlElement("CancelarNfseResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_CancelarNfseResposta CancelarNfseResposta { get; set; }
        [XmlElement("ConsultarLoteRpsEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; }
        [XmlElement("ConsultarLoteRpsResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarLoteRpsResposta ConsultarLoteRpsResposta { get; set; }
        [XmlElement("ConsultarNfseFaixaEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio { get; set; }
        [XmlElement("ConsultarNfseFaixaResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseFaixaResposta ConsultarNfseFaixaResposta { get; set; }
        [XmlElement("ConsultarNfseRpsEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; }
        [XmlElement("ConsultarNfseRpsResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseRpsResposta ConsultarNfseRpsResposta { get; set; }
        [XmlElement("ConsultarNfseServicoPrestadoEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseServicoPrestadoEnvio ConsultarNfseServicoPrestadoEnvio { get; set; }
        [XmlElement("ConsultarNfseServicoPrestadoResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseServicoPrestadoResposta ConsultarNfseServicoPrestadoResposta { get; set; }
        [XmlElement("ConsultarNfseServicoTomadoEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseServicoTomadoEnvio ConsultarNfseServicoTomadoEnvio { get; set; }
        [XmlElement("ConsultarNfseServicoTomadoResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_ConsultarNfseServicoTomadoResposta ConsultarNfseServicoTomadoResposta { get; set; }
        [XmlElement("EnviarLoteRpsEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; }
        [XmlElement("EnviarLoteRpsResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_EnviarLoteRpsResposta EnviarLoteRpsResposta { get; set; }
        [XmlElement("EnviarLoteRpsSincronoEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_EnviarLoteRpsSincronoEnvio EnviarLoteRpsSincronoEnvio { get; set; }
        [XmlElement("EnviarLoteRpsSincronoResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_EnviarLoteRpsSincronoResposta EnviarLoteRpsSincronoResposta { get; set; }
        [XmlElement("GerarNfseEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_GerarNfseEnvio GerarNfseEnvio { get; set; }
        [XmlElement("GerarNfseResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_GerarNfseResposta GerarNfseResposta { get; set; }
        [XmlElement("SubstituirNfseEnvio", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_SubstituirNfseEnvio SubstituirNfseEnvio { get; set; }
        [XmlElement("SubstituirNfseResposta", Namespace = "http://www.centi.com.br/files/nfse.xsd")]
        public NFSe_SubstituirNfseResposta SubstituirNfseResposta { get; set; }
    }

    // 1. ENVIO DE PEDIDO DE CANCELAMENTO DA NFS-e ASSÍNCRONO
    [Serializable]
    [XmlRoot("CancelarNfseEnvio")]
    public class NFSe_CancelarNfseEnvio
    {
        /// <summary>
        /// The element name comes from the property name, Pedido.
        /// </summary>
        public NFSe_tcPedidoCancelamento Pedido { get; set; }
    }

    // 2. RETORNO DO ENVIO DE PEDIDO DE CANCELAMENTO DA NFS-e ASSÍNCRONO
    [Serializable]
    [XmlRoot("GerarNfseResposta")]
    public class NFSe_CancelarNfseResposta
    {
        /// <summary>
        /// Both parts are optional and null ones are left out. On reading, whichever element the
        /// reply carries is filled and the other stays null.
        /// </summary>
        public NFSe_tcRetCancelamento RetCancelamento { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // 3. ENVIO PARA CONSULTAR LOTE DE RPS
    [Serializable]
    [XmlRoot("ConsultarLoteRpsEnvio")]
    public class NFSe_ConsultarLoteRpsEnvio
    {
        /// <summary>
        /// Prestador and Protocolo become elements with these names. Protocolo is plain text, so
        /// whatever identifier the caller puts there is sent unchanged.
        /// </summary>
        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }
        public String Protocolo { get; set; }
    }
}
