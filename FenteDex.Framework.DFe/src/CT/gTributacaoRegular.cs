/*
 * Plain XmlSerializer models for four groups of tax elements: gTributacaoRegular, gCredPresumido,
 * gTributacaoCompraGov and gEstornoCredito. No class here refers to another. Each one is filled or
 * read by itself as a child of some larger document. Every property is a string, so rates and
 * values go to and from XML exactly as text, and any decimal formatting is up to the caller. A
 * null property is left out of the output, so each element appears only when it is set.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [Serializable]
    public class gTributacaoRegular
    {
        [XmlElement("CSTReg")]
        public string CST { get; set; }

        [XmlElement("cClassTribReg")]
        public string ClassTribReg { get; set; }

        [XmlElement("pAliqEfetRegIBSUF")]
        public string AliquotaIBSUF { get; set; }

        [XmlElement("vTribRegIBSUF")]
        public string ValorIBSUF { get; set; }

        [XmlElement("pAliqEfetRegIBSMun")]
        public string AliquotaIBSMun { get; set; }

        [XmlElement("vTribRegIBSMun")]
        public string ValorIBSMun { get; set; }

        [XmlElement("pAliqEfetRegCBS")]
        public string AliquotaCBS { get; set; }

        [XmlElement("vTribRegCBS")]
        public string ValorCBS { get; set; }
    }

    [Serializable]
    public class gCredPresumido
    {
        /// <summary>
        /// Although the property is called CST, it is bound to the cCredPres element, so XML
        /// handled through this class reads and writes cCredPres.
        /// </summary>
        [XmlElement("cCredPres")]
        public string CST { get; set; }

        [XmlElement("pCredPres")]
        public string Percentual { get; set; }

        [XmlElement("vCredPres")]
        public string Valor { get; set; }

        [XmlElement("vCredPresCondSus")]
        public string ValorCondSus { get; set; }
    }

    [Serializable]
    public class gTributacaoCompraGov
    {
        /// <summary>
        /// Unlike gTributacaoRegular, these rate elements carry no "EfetReg" or "Reg" part in their
        /// names, so the two classes are not interchangeable when reading XML.
        /// </summary>
        [XmlElement("pAliqIBSUF")]
        public string AliquotaIBSUF { get; set; }

        [XmlElement("vTribIBSUF")]
        public string ValorIBSUF { get; set; }

        [XmlElement("pAliqIBSMun")]
        public string AliquotaIBSMun { get; set; }

        [XmlElement("vTribIBSMun")]
        public string ValorIBSMun { get; set; }

        [XmlElement("pAliqCBS")]
        public string AliquotaCBS { get; set; }

        [XmlElement("vTribCBS")]
        public string ValorCBS { get; set; }
    }

    [Serializable]
    public class gEstornoCredito
    {
        [XmlElement("vIBSEstCred")]
        public string ValorIBS { get; set; }

        [XmlElement("vCBSEstCred")]
        public string ValorCBS { get; set; }
    }
}
