/*
 * One line in either list of Z23; the same type serves products and services. Every field is a
 * string, so Quantidade and the Valor fields are written exactly as set, and XmlSerializer applies
 * no numeric check or formatting.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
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
