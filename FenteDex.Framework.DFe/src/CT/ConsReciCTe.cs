using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Receipt query request. Versao is written as the "versao" attribute, and nRec comes from
    /// infRec.Numero in the submission reply.
    /// </summary>
    [Serializable]
    [XmlRoot("consReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class consReciCTe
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
        /// Número do recibo do lote enviado
        /// </summary>
        [XmlElement("nRec")]
        public string Recibo { get; set; }
        #endregion
    }
}
