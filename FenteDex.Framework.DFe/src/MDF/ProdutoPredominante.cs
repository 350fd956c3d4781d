using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Predominant product group. All values are plain strings, so codes such as "01" keep their
    /// leading zero only if the caller passes them that way. The properties named infLotacao share
    /// their type's name, which C# allows.
    /// </summary>
    public class ProdutoPredominante
    {
        #region Propriedades

        /// <summary>
        /// Tipo de carga
        /// 
        /// Valores Possíveis:
        /// 01 - Granel Sólido
        /// 02 - Granel Líquido
        /// 03 - Frigorificada
        /// 04 - Conteinerizada
        /// 05 - Carga Geral
        /// 06 - Neogranel
        /// 08 - Perigosa (granel sólido)
        /// 09 - Perigosa (granel liquido)
        /// 10 - Perigosa (frigorificada)
        /// </summary>
        [XmlElement("tpCarga")]
        public string TipoCarga { get; set; }

        /// <summary>
        /// Descrição do produto predominante
        /// </summary>
        [XmlElement("xProd")]
        public string DescricaoProduto{ get; set; }
        
        /// <summary>
        /// Código de Barras (GTIN), se houver
        /// </summary>
        [XmlElement("cEAN")]
        public string CodigoGTIN { get; set; }

        /// <summary>
        /// NCM do produto predominante
        /// </summary>
        [XmlElement("NCM")]
        public string NCM { get; set; }

        /// <summary>
        /// Informações da Lotação dos Locais de Carregamento
        /// </summary>
        [XmlElement("infLotacao")]
        public infLotacao infLotacao { get; set; }

        #endregion
    }

    /// <summary>
    /// Informações da Lotação dos Locais
    /// </summary>
    public class infLotacao
    {
        #region Propriedades

        /// <summary>
        /// Grupo informações dos Locais de Carregamento (compoe o grupo de informação da Lotação)
        /// </summary>
        [XmlElement("infLocalCarrega")]
        public infLocalCarrega infLocalCarrega { get; set; }

        /// <summary>
        /// Grupo informações dos Locais de Descarregamento (compoe o grupo de informação da Lotação)
        /// </summary>
        [XmlElement("infLocalDescarrega")]
        public infLocalDescarrega infLocalDescarrega { get; set; }
        #endregion
    }

    /// <summary>
    /// Informações dos Locais de Carregamento
    /// </summary>
    public class infLocalCarrega
    {
        #region Propriedades

        /// <summary>
        /// Código postal do município de carregamento do MDF-e que viaja lotado no veículo
        /// </summary>
        [XmlElement("CEP")]
        public string CEP { get; set; }

        /// <summary>
        /// Latitude
        /// </summary>
        [XmlElement("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        [XmlElement("longitude")]
        public string Longitude { get; set; }
        #endregion
    }
    /// <summary>
    /// Informações dos Locais de Descarregamento
    /// </summary>
    public class infLocalDescarrega
    {
        #region Propriedades

        /// <summary>
        /// Código postal do município de Descarregamento do MDF-e que viaja lotado no veículo
        /// </summary>
        [XmlElement("CEP")]
        public string CEP { get; set; }

        /// <summary>
        /// Latitude
        /// </summary>
        [XmlElement("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        [XmlElement("longitude")]
        public string Longitude { get; set; }
        #endregion
    }
}
