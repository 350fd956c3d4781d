using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// At least one of CNPJ or CPF is normally informed. A null value produces no element.
    /// </summary>
    public class BaseAutorizacaoXML
    {
        #region Propriedades

        /// <summary>
        /// Autorizar o acesso ao XML da NF-e somente para o Contador.
        /// Outras autorizações podem ser obtidas conforme o Anexo VII - MOC NF-e.
        /// 
        /// CNPJ do CT-e
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// CPF do CT-e
        /// </summary>
        [XmlElement("CPF")]
        public string CPF { get; set; }

        #endregion
    }
}
