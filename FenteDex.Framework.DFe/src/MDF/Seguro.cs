using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Informações do Seguro da Carga
    /// </summary>
    public class Seguro
    {
        #region Propriedades

        /// <summary>
        /// Informação do responsável pelo seguro da carga
        /// </summary>
        [XmlElement("infResp")]
        public InfResponsavel InformacaoResponsavel { get; set; }

        /// <summary>
        /// Informação da seguradora responsável pelo seguro
        /// </summary>
        [XmlElement("infSeg")]
        public InfSeguradora InformacaoSeguradora { get; set; }

        /// <summary>
        /// Número da apólice
        /// </summary>
        [XmlElement("nApol")]
        public string NumeroApolice { get; set; }

        /// <summary>
        /// Número da Averbação
        /// </summary>
        [XmlElement("nAver")]
        public List<string> NumeroAverbacao { get; set; }

        #endregion
    }

    /// <summary>
    /// Informação do Responsável pelo seguro da carga
    /// </summary>
    public class InfResponsavel
    {
        #region Propriedades

        /// <summary>
        /// Responsável pelo seguro da mercadoria a ser transportada:
        /// 
        /// Valores Possíveis:
        /// 1 - Emitente
        /// 2 - Tomador de Serviço
        /// </summary>
        [XmlElement("respSeg")]
        public string ResponsavelSeguro { get; set; }

        /// <summary>
        /// CNPJ do responsável pelo seguro
        /// </summary>
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        /// <summary>
        /// CPF do responsável pelo seguro
        /// </summary>
        [XmlElement("CPF")]
        public string Cpf { get; set; }

        #endregion
    }

    /// <summary>
    /// Insurer data. The property is named CNPJ in upper case, unlike Cnpj in the other classes;
    /// renaming it does not change the XML because the attribute fixes the element name.
    /// </summary>
    public class InfSeguradora
    {
        /// <summary>
        /// Nome da seguradora responsável pelo seguro
        /// </summary>
        [XmlElement("xSeg")]
        public string NomeSeguradora { get; set; }

        /// <summary>
        /// CNPJ da seguradora responsável pelo seguro
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }
    }
}
