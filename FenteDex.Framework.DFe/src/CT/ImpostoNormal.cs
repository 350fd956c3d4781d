using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Tax group of a normal CT-e. ICMS and IBSCBS are serialized as separate sibling elements.
    /// </summary>
    public class ImpostoNormal
    {

        [XmlElement("ICMS")]
        public IcmsNormal Icms { get; set; }

        [XmlElement("IBSCBS")]
        public ImpostoIBSCBS IBSCBS { get; set; }
    }

    /// <summary>
    /// ICMS20 and ICMS60 are separate nullable properties, and every one that is non-null gets
    /// written. Keeping only one situation filled is up to the caller.
    /// </summary>
    public class IcmsNormal: BaseIcms
    {
        /// <summary>
        /// Tributação com redução de base de cálculo de ICMS.
        /// </summary>
        [XmlElement("ICMS20")]
        public Icms20 Icms_20 { get; set; }

        /// <summary>
        /// Tributação cobrada por ST.
        /// </summary>
        [XmlElement("ICMS60")]
        public Icms60 Icms_60 { get; set; }
    }

    /// <summary>
    /// Tributação com redução de base de cálculo de ICMS.
    /// </summary>
    public class Icms20
    {
        /// <summary>
        /// Fixed label for display. It is read-only, so XmlSerializer ignores it.
        /// </summary>
        public string Nome { get { return "Tributação com BC reduzida do ICMS"; } }

        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("pRedBC")]
        public string PercentualReducao { get; set; }

        [XmlElement("vBC")]
        public string ValorBaseCalculo { get; set; }

        [XmlElement("pICMS")]
        public string Aliquota { get; set; }

        [XmlElement("vICMS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Tributação cobrada por ST.
    /// </summary>
    public class Icms60
    {
        /// <summary>
        /// Fixed label for display, read-only and not serialized.
        /// </summary>
        public string Nome { get { return "ICMS cobrado por substituição tributária"; } }

        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("vBCSTRet")]
        public string ValorBaseCalculoST { get; set; }

        [XmlElement("vICMSSTRet")]
        public string ValorST { get; set; }

        [XmlElement("pICMSSTRet")]
        public string AliquotaST { get; set; }

        [XmlElement("vCred")]
        public string ValorCredito { get; set; }
    }
}
