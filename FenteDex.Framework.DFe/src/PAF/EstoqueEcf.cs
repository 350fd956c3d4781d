/*
 * Defines the XmlSerializer shapes for an Estoque submission and its reply. E01 wraps an E02
 * envelope, and E02's Mensagem (E04) combines EE, PE and the E09 stock data. E09 holds a reference
 * date and an E11 list of E12 products. RE is a separate Resposta root, and PE is the common
 * element that E04 uses. Members are public properties with no explicit names, so each element or
 * attribute takes its property's name.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.PAF
{
    #region :: ENVIO ::

    /// <summary>
    /// When E01 is serialized directly, its root element is Estoque, not E01.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("Estoque")]
    public class E01
    {
        [System.Xml.Serialization.XmlElement()]
        public string Xml { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public E02 Estoque { get; set; }
    }

    /// <summary>
    /// E02 shares the Estoque root name with E01, but that name applies only when E02 is serialized
    /// on its own. Nested inside E01, it takes the element name of E01.Estoque, which happens to
    /// match.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("Estoque")]
    public class E02
    {
        /// <summary>
        /// Written as an attribute of the element rather than a child. XmlSerializer ignores
        /// StringLength; only a DataAnnotations validator reads it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(10)]
        public string Versao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public E04 Mensagem { get; set; }

        /// <summary>
        /// A plain string, so any XML assigned here is written escaped as text, not as nested
        /// signature elements.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public string Signature { get; set; }
    }

    [System.Serializable]
    public class E04
    {
        [System.Xml.Serialization.XmlElement()]
        public EE Estabelecimento { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public PE PafEcf { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public E09 DadosEstoque { get; set; }
    }

    #region :: DATA ::
    [System.Serializable]
    public class E09
    {
        /// <summary>
        /// Kept as text annotated to at most 10 characters; no date parsing or formatting happens
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(10)]
        public string DataReferencia { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public E11 Produtos { get; set; }
    }

    [System.Serializable]
    public class E11
    {
        /// <summary>
        /// XmlElement on a List writes each E12 as a sibling Produto element directly under
        /// Produtos, with no extra wrapper. A null or empty list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public List<E12> Produto { get; set; }
    }

    [System.Serializable]
    public class E12
    {
        [System.Xml.Serialization.XmlElement()]
        public string Descricao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string CodigoGTIN { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string CodigoCEST { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string CodigoNCMSH { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string CodigoProprio { get; set; }

        /// <summary>
        /// Quantities and amounts are strings written exactly as set, so the decimal separator and
        /// number of places come only from the caller's value.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public string Quantidade { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string QuantidadeTotalAquisicao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string Unidade { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string ValorUnitario { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string ValorTotalAquisicao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string ValorTotalICMSDebitoFornecedor { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string ValorBaseCalculoICMSST { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string ValorTotalICMSST { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string SituacaoTributaria { get; set; }
        
        [System.Xml.Serialization.XmlElement()]
        public string Aliquota { get; set; }
        
        /// <summary>
        /// Serialized as true or false; a missing element deserializes to false.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public bool IsArredondado { get; set; }

        /// <summary>
        /// A non-nullable value, so the element is always written, even when it holds the enum's
        /// default.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public enum_Ippt Ippt { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public enum_SituacaoEstoque SituacaoEstoque { get; set; }
    }
    #endregion

    #endregion

    #region :: RESPOSTA ::

    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("Resposta")]
    public class RE
    {
        [System.Xml.Serialization.XmlElement()]
        public string Recibo { get; set; }

        /// <summary>
        /// An int attribute on Resposta. If it is absent it reads as 0, and a non-numeric value
        /// makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int SituacaoProcessamentoCodigo { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string SituacaoProcessamentoDescricao { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public string Mensagem { get; set; }
    }

    #endregion

    #region :: COMUNS ::

    [System.Serializable]
    public class PE
    {
        /// <summary>
        /// Stored as a long, so leading zeros do not survive a round trip: 0123 reads as 123 and is
        /// written back as 123. The serializer does not apply the StringLength limit.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        [System.ComponentModel.DataAnnotations.StringLength(15)]
        public long NumeroCredenciamento { get; set; }
    }
    #endregion
}
