/*
 * Report body whose fields from DataReferencia through GT are plain strings, so their formatting
 * is left to the caller; only DataReferencia carries a StringLength of 10. The partial totals
 * follow in Z19.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;

    using System.ComponentModel.DataAnnotations;
    #endregion

    [Serializable()]
    public class Z11
    {
        [XmlElement()]
        [StringLength(10)]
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
}
