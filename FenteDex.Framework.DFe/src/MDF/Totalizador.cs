using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Informações dos totalizadores
    /// </summary>
    public class Totalizador
    {
        #region Propriedades

        /// <summary>
        /// Quantidade total de CT-e
        /// </summary>
        [XmlElement("qCTe")]
        public string QuantidadeTotal_CTe { get; set; }

        /// <summary>
        /// Quantidade total de NF-e
        /// </summary>
        [XmlElement("qNFe")]
        public string QuantidadeTotal_NFe { get; set; }

        /// <summary>
        /// Quantidade total de MDF-e
        /// </summary>
        [XmlElement("qMDFe")]
        public string QuantidadeTotal_MDFe { get; set; }

        /// <summary>
        /// Valor Total da Carga
        /// </summary>
        [XmlElement("vCarga")]
        public string ValorCarga { get; set; }
            
        /// <summary>
        /// Código da Unidade de medida (de acordo com tabela da RESOLUÇÃO CONCLA Nº 01/2014)
        /// 01 – KG
        /// 02 – TON
        /// </summary>
        [XmlElement("cUnid")]
        public string CodigoUnidade { get; set; }

        /// <summary>
        /// Quantidade Total da Carga
        /// </summary>
        [XmlElement("qCarga")]
        public string CargaTotal { get; set; }

        #endregion
    }
}
