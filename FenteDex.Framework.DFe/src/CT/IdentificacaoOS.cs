using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Informações do Documento
    /// </summary>
    public class IdentificacaoOS : BaseIdentificacao
    {
        /// <summary>
        /// 1 - Normal
        /// 5 - SVC - RS
        /// 7 - SVC - SP
        /// 8 - SVC - MT
        /// 9 - SVC - MG
        /// </summary>
        [System.Xml.Serialization.XmlElement("tpEmis")]
        public string TipoEmissao { get; set; }

        /// <summary>
        /// 1 - Rodoviário
        /// 2 - Aéreo
        /// 3 - Aquaviário
        /// 4 - Ferroviário
        /// 5 - Dutoviário
        /// 6 - Multimodal
        /// </summary>
        [System.Xml.Serialization.XmlElement("modal")]
        public string Modal { get; set; }

        /// <summary>
        /// Tipo de Serviço
        /// 0 Normal
        /// 1 Subcontratação
        /// 2 Redespacho
        /// 3 Redespacho Intermediário
        /// 4 Serviço Vinculado a Multimodal
        /// </summary>
        [System.Xml.Serialization.XmlElement("tpServ")]
        public string TipoServico { get; set; }

        /// <summary>
        /// Each state along the route becomes a repeated infPercurso element with no wrapper.
        /// </summary>
        [XmlElement(ElementName = "infPercurso")]
        public List<infPercurso> infPercurso { get; set; }
    }

    /// <summary>
    /// One state crossed on the route.
    /// </summary>
    public class infPercurso
    {
        /// <summary>
        /// State abbreviation.
        /// </summary>
        [XmlElement("UFPer")]
        public string UF_Percurso { get; set; }
    }
}
