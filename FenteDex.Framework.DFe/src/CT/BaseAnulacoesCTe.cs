using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Reference to the annulled or replaced CT-e. DataEmissao must be formatted AAAA-MM-DD, for
    /// example 2024-01-31, before it is assigned.
    /// </summary>
    public class BaseAnulacoesCTe
    {
        #region Propriedades

        /// <summary>
        /// - Chave de acesso do CT-e de complementação anulado/substituído (seleção obrigatória do CT-e com cStat=100 e que esteja dentro do prazo para anulação)
        /// </summary>
        [XmlElement("chCte")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// - Preencher com a data de emissão do CT-e complementar: AAAA-MM-DD
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        #endregion
    }
}
