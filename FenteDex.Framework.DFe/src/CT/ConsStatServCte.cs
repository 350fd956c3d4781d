using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// The class name is spelled consStatServCTe, but XmlRoot fixes the element as
    /// "consStatServCte", and that root name is what appears in the XML.
    /// </summary>
    [Serializable]
    [XmlRoot("consStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class consStatServCTe
    {
        #region Propriedades

        /// <summary>
        /// Versão do leiaute
        /// </summary>
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        /// <summary>
        /// Ambiente de envio:
        /// 1 - Produção
        /// 2 - Homologação
        /// </summary>
        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        /// <summary>
        /// Código da UF consultada
        /// </summary>
        [XmlElement("cUF")]
        public string UF { get; set; }

        /// <summary>
        /// Tipo de Serviço a Consultar
        /// </summary>
        [XmlElement("xServ")]
        public string Servico { get; set; }
        #endregion
    }
}
