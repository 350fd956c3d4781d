/*
 * Maps the retConsCad reply as a three-level tree: the root holds an infCons block (GR03) with the
 * query status and identifiers, GR03 holds repeated infCad entries (GR07), and each GR07 may carry
 * an ender address (GR22).
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retConsCad", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retConsCad
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("infCons")]
        public GR03 infCons { get; set; }

        /// <summary>
        /// This has no XmlIgnore, so it maps to an XmlRetorno element, and a reply without that
        /// element leaves it null.
        /// </summary>
        public string XmlRetorno { get; set; }
    }

    public class GR03
    {
        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        [XmlElement("cStat")]
        public string Status { get; set; }

        [XmlElement("xMotivo")]
        public string Motivo { get; set; }

        /// <summary>
        /// Properties with no attribute, from UF through cUF, map to elements of the same name, so
        /// renaming any of them breaks the mapping.
        /// </summary>
        public string UF { get; set; }

        public string IE { get; set; }

        public string CNPJ { get; set; }

        public string CPF { get; set; }

        public string dhCons { get; set; }

        public string cUF { get; set; }

        /// <summary>
        /// Each infCad child becomes one GR07 in the list, with no wrapper element between infCons
        /// and the entries.
        /// </summary>
        [XmlElement("infCad")]
        public List<GR07> infCad { get; set; }
    }

    public class GR07
    {
        public string IE { get; set; }

        public string CNPJ { get; set; }

        public string CPF { get; set; }

        public string UF { get; set; }

        public string cSit { get; set; }

        public string indCredNFe { get; set; }

        public string indCredCTe { get; set; }

        public string xNome { get; set; }

        public string xFant { get; set; }

        public string xRegApur { get; set; }

        public string CNAE { get; set; }

        public string dIniAtiv { get; set; }

        public string dUltSit { get; set; }

        public string dBaixa { get; set; }

        public string IEUnica { get; set; }

        public string IEAtual { get; set; }

        [XmlElement("ender")]
        public GR22 ender { get; set; }
    }

    public class GR22
    {
        public string xLgr { get; set; }

        public string nro { get; set; }

        public string xCpl { get; set; }

        public string xBairro { get; set; }

        public string cMun { get; set; }

        public string xMun { get; set; }

        public string CEP { get; set; }
    }
}
