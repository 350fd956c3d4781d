/*
 * One stock item. Every quantity, value and rate is a string, so its formatting is set by whoever
 * fills it and serialization never checks it. Ippt and SituacaoEstoque are enums, so text outside
 * their defined values makes deserialization fail.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    public class E12
    {
        [XmlElement()]
        public string Descricao { get; set; }

        [XmlElement()]
        public string CodigoGTIN { get; set; }

        [XmlElement()]
        public string CodigoCEST { get; set; }

        [XmlElement()]
        public string CodigoNCMSH { get; set; }

        [XmlElement()]
        public string CodigoProprio { get; set; }

        [XmlElement()]
        public string Quantidade { get; set; }

        [XmlElement()]
        public string QuantidadeTotalAquisicao { get; set; }

        [XmlElement()]
        public string Unidade { get; set; }

        [XmlElement()]
        public string ValorUnitario { get; set; }

        [XmlElement()]
        public string ValorTotalAquisicao { get; set; }

        [XmlElement()]
        public string ValorTotalICMSDebitoFornecedor { get; set; }

        [XmlElement()]
        public string ValorBaseCalculoICMSST { get; set; }

        [XmlElement()]
        public string ValorTotalICMSST { get; set; }

        [XmlElement()]
        public string SituacaoTributaria { get; set; }

        [XmlElement()]
        public string Aliquota { get; set; }

        /// <summary>
        /// Value types: absent elements deserialize to false and to each enum's zero value rather
        /// than to null.
        /// </summary>
        [XmlElement()]
        public bool IsArredondado { get; set; }

        [XmlElement()]
        public enum_Ippt Ippt { get; set; }

        [XmlElement()]
        public enum_SituacaoEstoque SituacaoEstoque { get; set; }
    }
}
