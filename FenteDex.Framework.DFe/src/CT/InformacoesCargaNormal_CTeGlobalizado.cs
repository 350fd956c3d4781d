using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Informações Do Cte Substituto.
    /// </summary>
    public class InformacoesCargaNormal_CTeSubstituto : BaseInformacoesCteSubstituicao
    {
        /// <summary>
        /// Carried in addition to the fields inherited from BaseInformacoesCteSubstituicao, and
        /// serialized along with them.
        /// </summary>
        [XmlElement("indAlteraToma")]
        public string IndicadorAlteracaoTomador { get; set; }
    }

    /// <summary>
    /// Informações do Cte Globalizado.
    /// </summary>
    public class InformacoesCargaNormal_Globalizado
    {
        [XmlElement("xObs")]
        public string InformacoesAdicionais { get; set; }
    }

    /// <summary>
    /// Reference to a multimodal CT-e by its access key, used by the linked-service group.
    /// </summary>
    public class InformacoesCargaNormal_ServicoVinculado_MultimodalVinculado
    {
        [XmlElement("chCTeMultimodal")]
        public string ChaveAcesso { get; set; }
    }

    /// <summary>
    /// Informações do Servioç Vinculado.
    /// </summary>
    public class InformacoesCargaNormal_ServicoVinculado
    {
        /// <summary>
        /// Informações dos multimodais vinculados.
        /// </summary>
        [XmlElement("infCTeMultimodal")]
        public List<InformacoesCargaNormal_ServicoVinculado_MultimodalVinculado> MultimodalVinculado { get; set; }
    }
}
