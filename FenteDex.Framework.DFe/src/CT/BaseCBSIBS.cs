/*
 * Maps the CT-e IBS/CBS tax group onto classes for XmlSerializer. BaseCBSIBS wraps an
 * ImpostoIBSCBS, which holds the classification codes and a gIBSCBS. That gIBSCBS carries the
 * base, the state, municipal and CBS groups, and these share the same deferral, refund and
 * reduction classes. Every value is a string written exactly as set, and a property left null is
 * omitted from the output. XmlSerializer writes elements in declaration order, so moving a
 * property moves its element.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class BaseCBSIBS
    {
        #region Propriedades

        /// <summary>
        /// This element is named IBSCBS, and the nested ImpostoIBSCBS also has a property called
        /// IBSCBS, but that one maps to the gIBSCBS element of type gIBSCBS.
        /// </summary>
        [XmlElement("IBSCBS")]
        public ImpostoIBSCBS IBSCBS { get; set; }

        #endregion
    }

    [System.Serializable]
    public class ImpostoIBSCBS
    {
        /// <summary>
        /// CST, cClassTrib and indDoacao are written before the gIBSCBS group because they are
        /// declared first.
        /// </summary>
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("cClassTrib")]
        public string ClasseTributaria { get; set; }

        [XmlElement("indDoacao")]
        public string IndicadorDoacao { get; set; }

        [XmlElement("gIBSCBS")]
        public gIBSCBS IBSCBS { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("gEstornoCredito")]
        public gEstornoCredito EstornoCredito { get; set; }
    }

    /// <summary>
    /// vBC is declared first, and vIBS comes after both the state and municipal groups, so it is
    /// written after them and before gCBS.
    /// </summary>
    [System.Serializable]
    public class gIBSCBS
    {
        /// <summary>
        /// Base de Cálculo do IBS/CBS em R$
        /// </summary>
        [XmlElement("vBC")]
        public string BaseCalculo { get; set; }
        
        #region IBS

        /// <summary>
        /// Grupo de Tributos do IBS da UF
        /// </summary>
        [XmlElement("gIBSUF")]
        public gIBSEstadual IBS_Uf { get; set; }

        /// <summary>
        /// Grupo de Tributos do IBS de Municipio
        /// </summary>
        [XmlElement("gIBSMun")]
        public gIBSMunicipal IBS_Mun { get; set; }

        /// <summary>
        /// Valor do IBS em R$
        /// </summary>
        [XmlElement("vIBS")]
        public string Valor { get; set; }

        #endregion

        #region CBS

        [XmlElement("gCBS")]
        public gCBS CBS { get; set; }

        [XmlElement("gTribRegular")]
        public gTributacaoRegular TributacaoRegular { get; set; }

        #region Compras Governamentais

        [XmlElement("gTribCompraGov")]
        public gTributacaoCompraGov TributacaoCompraGov { get; set; }

        #endregion
        #endregion
    }

    [System.Serializable]
    public class gIBSEstadual
    {
        [XmlElement("pIBSUF")]
        public string Aliquota { get; set; }

        /// <summary>
        /// gDif, gDevTrib and gRed use the same element names and classes here, in gIBSMunicipal
        /// and in gCBS, so changing one of those classes alters all three groups.
        /// </summary>
        [XmlElement("gDif")]
        public gDiferimento Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public gDevolucaoTributacao Devolucao { get; set; }

        [XmlElement("gRed")]
        public gReducao Reducao { get; set; }

        /// <summary>
        /// Holds the state amount as text; nothing here derives it from the rate, the base or the
        /// reduction, so whoever fills the object keeps them consistent.
        /// </summary>
        [XmlElement("vIBSUF")]
        public string Valor { get; set; }
    }

    [System.Serializable]
    public class gIBSMunicipal
    {
        [XmlElement("pIBSMun")]
        public string Aliquota { get; set; }

        [XmlElement("gDif")]
        public gDiferimento Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public gDevolucaoTributacao Devolucao { get; set; }

        [XmlElement("gRed")]
        public gReducao Reducao { get; set; }

        [XmlElement("vIBSMun")]
        public string Valor { get; set; }
    }

    [System.Serializable]
    public class gCBS
    {
        [XmlElement("pCBS")]
        public string Aliquota { get; set; }

        [XmlElement("gDif")]
        public gDiferimento Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public gDevolucaoTributacao Devolucao { get; set; }

        [XmlElement("gRed")]
        public gReducao Reducao { get; set; }

        [XmlElement("vCBS")]
        public string Valor { get; set; }
    }

    [System.Serializable]
    public class gDiferimento
    {
        /// <summary>
        /// Percentage and amount are independent strings, and neither is computed from the other.
        /// </summary>
        [XmlElement("pDif")]
        public string Percentual { get; set; }

        [XmlElement("vDif")]
        public string Valor { get; set; }
    }

    [System.Serializable]
    public class gDevolucaoTributacao
    {
        [XmlElement("vDevTrib")]
        public string ValorDevolucao { get; set; }
    }

    [System.Serializable]
    public class gReducao
    {
        /// <summary>
        /// pRedAliq and pAliqEfet are plain strings with no link between them in this class.
        /// </summary>
        [XmlElement("pRedAliq")]
        public string AliquotaReducao { get; set; }

        [XmlElement("pAliqEfet")]
        public string AliquotaEfetiva { get; set; }
    }
}
