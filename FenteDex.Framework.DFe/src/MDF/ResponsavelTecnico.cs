using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Dados do responsável técnico pelo sistema em que o MDF-e foi emitido
    /// </summary>
    public class ResponsavelTecnico
    {
        #region Propriedades

        /// <summary>
        /// CNPJ do responsável técnico pela emissão do MDF-e
        /// </summary>
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        /// <summary>
        /// Nome da pessoa a ser contatada
        /// </summary>
        [XmlElement("xContato")]
        public string Contato { get; set; }

        /// <summary>
        /// E-mail da pessoa jurídica a ser contatada
        /// </summary>
        [XmlElement("email")]
        public string email { get; set; }

        /// <summary>
        /// Telefone da pessoa jurídica/física a ser contatada
        /// </summary>
        [XmlElement("fone")]
        public string Telefone { get; set; }

        /// <summary>
        /// Identificador do CSRT utilizado para montar o hashCSRT
        /// </summary>
        [XmlElement("idCSRT")]
        public string identificadorCSRT { get; set; }

        /// <summary>
        /// Hash do token do CSRT
        /// </summary>
        [XmlElement("hashCSRT")]
        public string HashTokenCSRT { get; set; }
        #endregion
    }
}
