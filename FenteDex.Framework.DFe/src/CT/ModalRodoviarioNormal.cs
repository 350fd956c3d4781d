using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Road mode for the regular CTe; the collection orders serialize as repeated occ elements with
    /// no container.
    /// </summary>
    public class ModalRodoviarioNormal : BaseModalTransporte
    {
        /// <summary>
        /// RNTRC
        /// </summary>
        [XmlElement("RNTRC")]
        public string Registro { get; set; }

        /// <summary>
        /// A null list writes no occ element; an empty list also writes none.
        /// </summary>
        [XmlElement("occ")]
        public System.Collections.Generic.List<OrdemColeta> OrdensColeta { get; set; }
    }

    /// <summary>
    /// Collection order data; DataEmissao has to be in year-month-day form already, since it is a
    /// plain string.
    /// </summary>
    public class OrdemColeta
    {
        /// <summary>
        /// Série
        /// </summary>
        [XmlElement("serie")]
        public string Serie { get; set; }

        /// <summary>
        /// Número da Ordem de Coleta
        /// </summary>
        [XmlElement("nOcc")]
        public string Numero { get; set; }

        /// <summary>
        /// Data de Emissão da OCC
        ///
        /// AAAA-MM-DD
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Tag de grupo de identificação do emissor da OCC
        /// </summary>
        [XmlElement("emiOcc")]
        public EntidadeRodoviario Emissor { get; set; }
    }

    /// <summary>
    /// Issuer of a collection order; all values are passed through unvalidated.
    /// </summary>
    public class EntidadeRodoviario
    {
        /// <summary>
        /// CNPJ do emissor
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// Código interno da Transportadora
        /// </summary>
        [XmlElement("cInt")]
        public string CodigoInterno { get; set; }

        /// <summary>
        ///  Inscrição estadual do emissor da OCC
        /// </summary>
        [XmlElement("IE")]
        public string IE { get; set; }

        /// <summary>
        /// Sigla da UF do emissor da OCC
        /// Utilizar a Tabela do IBGE
        /// </summary>
        [XmlElement("UF")]
        public string UF { get; set; }

        /// <summary>
        /// Telefone do emissor da OCC
        /// </summary>
        [XmlElement("fone")]
        public string Telefone { get; set; }
    }
}
