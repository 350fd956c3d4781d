/*
 * Defines the XmlSerializer shape of a Z04 document: Estabelecimento, PafEcf and an Ecf block
 * holding a factory number and one reduction record (Z11), whose partial totalizers (Z19, Z20)
 * each list products and services (Z24_25). No XmlRoot is set, so the root element is named after
 * the class and has no namespace. Every member here uses an unnamed XmlElement and so takes its
 * property name as its element name.
 */
namespace FenteDex.Framework.DFe.PAF
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class Z04
    {
        [XmlElement()]
        public EE Estabelecimento { get; set; }

        [XmlElement()]
        public PE PafEcf { get; set; }

        [XmlElement()]
        public Z09 Ecf { get; set; }
    }

    [Serializable]
    public class Z09
    {
        [XmlElement()]
        public string NumeroFabricacao { get; set; }

        [XmlElement()]
        public Z11 DadosReducaoZ{ get; set; }
    }

    [Serializable]
    public class Z11
    {
        /// <summary>
        /// StringLength(10) is enforced only by data-annotation validation; XmlSerializer ignores
        /// it and writes a value of any length.
        /// </summary>
        [XmlElement()]
        [System.ComponentModel.DataAnnotations.StringLength(10)]
        public string DataReferencia { get; set; }

        [XmlElement()]
        public string DataHoraEmissao { get; set; }

        [XmlElement()]
        public string CRZ { get; set; }

        [XmlElement()]
        public string COO { get; set; }

        [XmlElement()]
        public string CRO { get; set; }

        [XmlElement()]
        public string VendaBrutaDiaria { get; set; }

        [XmlElement()]
        public string GT { get; set; }

        [XmlElement()]
        public Z19 TotalizadoresParciais { get; set; }
    }

    [Serializable]
    public class Z19
    {
        /// <summary>
        /// XmlElement on a list writes each item as a repeated TotalizadorParcial element directly
        /// inside TotalizadoresParciais, with no extra wrapper.
        /// </summary>
        [XmlElement()]
        public System.Collections.Generic.List<Z20> TotalizadorParcial { get; set; }
    }

    [Serializable]
    public class Z20
    {
        [XmlElement()]
        public string Nome { get; set; }

        [XmlElement()]
        public string Valor { get; set; }

        [XmlElement()]
        public Z23 ProdutosServicos { get; set; }
    }

    [Serializable]
    public class Z23
    {
        /// <summary>
        /// Produto and Servico share Z24_25, so products and services carry the same fields, and
        /// either list can repeat its element any number of times.
        /// </summary>
        [XmlElement()]
        public System.Collections.Generic.List<Z24_25> Produto { get; set; }

        [XmlElement()]
        public System.Collections.Generic.List<Z24_25> Servico { get; set; }
    }

    [Serializable]
    public class Z24_25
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

        /// <summary>
        /// Quantities and values are strings, so their text is written exactly as set, with no
        /// numeric formatting applied.
        /// </summary>
        [XmlElement()]
        public string Quantidade { get; set; }

        [XmlElement()]
        public string Unidade { get; set; }

        [XmlElement()]
        public string ValorDesconto { get; set; }

        [XmlElement()]
        public string ValorAcrescimo { get; set; }

        [XmlElement()]
        public string ValorCancelamento { get; set; }

        [XmlElement()]
        public string ValorTotalLiquido { get; set; }
    }
}
