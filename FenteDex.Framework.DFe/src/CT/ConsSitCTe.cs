using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Situation query for a single CT-e identified by its access key.
    /// </summary>
    [Serializable]
    [XmlRoot("consSitCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class consSitCTe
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
        /// Tipo de Serviço a Consultar
        /// </summary>
        [XmlElement("xServ")]
        public string Servico { get; set; }

        /// <summary>
        /// Chave de Acesso do CT-e a ser consultado
        /// </summary>
        [XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }
        #endregion
    }
}
