/*
 * Maps the XML of an NFe document onto plain classes that System.Xml.Serialization.XmlSerializer
 * reads and writes, with the root being an "NFe" element in a fixed namespace. NFe_Root holds the
 * infNFe data, the signature and the infNFeSupl group. The other classes describe nested groups:
 * the COFINS choice, the IBS/CBS item groups, totals, transport, billing, payment and additional
 * information. Every scalar value in these classes is a string, so text passes through without
 * parsing or number formatting. Element names come from XmlElement attributes where set and from
 * property names otherwise, so renaming an unattributed property changes the XML it matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// XmlRoot fixes the root element name and namespace that XmlSerializer expects on read and
    /// writes on write. Serializable plays no part in XML serialization. A nested group left null
    /// is omitted on write and stays null when its element is absent on read.
    /// </summary>
    [Serializable]
    [XmlRoot("NFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_Root
    {
        [XmlElement("infNFe")]
        public NFe_A Dados { get; set; }

        /// <summary>
        /// With no XmlElement attribute this maps to an element named exactly "Signature", and its
        /// content is held as one string rather than as a typed structure.
        /// </summary>
        public string Signature { get; set; }

        [XmlElement("infNFeSupl")]
        public NFe_ZX InfSuplementar { get; set; }
    }

    /// <summary>
    /// NFe_S02 through NFe_S05 add no members. Each exists so that one element name in NFe_S binds
    /// to its own type while all fields come from COFINS_Base, which lets GetCOFINSData return any
    /// of them as the base type.
    /// </summary>
    public class NFe_S02 : COFINS_Base
    {
    }

    public class NFe_S03 : COFINS_Base
    {
    }

    public class NFe_S04 : COFINS_Base
    {
    }

    public class NFe_S05 : COFINS_Base
    {
    }

    /// <summary>
    /// Each property is bound to a different element name and is non-null after reading only if
    /// that element was present. Nothing here stops more than one from being set.
    /// </summary>
    public class NFe_S
    {
        [XmlElement("COFINSAliq")]
        public NFe_S02 S02 { get; set; }

        [XmlElement("COFINSQtde")]
        public NFe_S03 S03 { get; set; }

        [XmlElement("COFINSNT")]
        public NFe_S04 S04 { get; set; }

        [XmlElement("COFINSOutr")]
        public NFe_S05 S05 { get; set; }

        /// <summary>
        /// Returns the first non-null alternative in the fixed order S02, S03, S04, S05, so callers
        /// can read the common COFINS_Base fields without knowing which element was used. If S03
        /// and S05 are both set, S03 is returned and S05 is ignored. If none is set the result is
        /// null, so callers must check it before use.
        /// </summary>
        public COFINS_Base GetCOFINSData()
        {
            if (S02 != null)
                return S02;
            if (S03 != null)
                return S03;
            if (S04 != null)
                return S04;
            if (S05 != null)
                return S05;
            return null;
        }
    }

    /// <summary>
    /// Neither property has an attribute, so the XML must use the element names pDevol and IPI
    /// exactly. The IPI child carries only vIPIDevol.
    /// </summary>
    public class NFe_UA01
    {
        public string pDevol { get; set; }
        public NFe_UA03 IPI { get; set; }
    }

    public class NFe_UA03
    {
        public string vIPIDevol { get; set; }
    }

    [Serializable]
    public partial class NFe_UB_01
    {
        /// <summary>
        /// Property names differ from element names throughout this class: CST reads CSTIS and
        /// Valor reads vIS. Match XML against the attribute values, not the property names.
        /// </summary>
        [XmlElement("CSTIS")]
        public string CST { get; set; }

        [XmlElement("cClassTribIS")]
        public string ClasseTributaria { get; set; }

        [XmlElement("vBCIS")]
        public string BaseCalculo { get; set; }

        [XmlElement("pIS")]
        public string Aliquota { get; set; }

        [XmlElement("pISEspec")]
        public string AliquotaEspec { get; set; }

        [XmlElement("uTrib")]
        public string UnidadeMedida { get; set; }

        [XmlElement("qTrib")]
        public string Quantidade { get; set; }

        [XmlElement("vIS")]
        public string Valor { get; set; }
    }

    [Serializable]
    public partial class NFe_UB_12
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("cClassTrib")]
        public string ClasseTributaria { get; set; }

        /// <summary>
        /// The three groups below are independent nullable properties. Each stays null unless its
        /// own element appears, and the class places no limit on how many are filled.
        /// </summary>
        [XmlElement("gIBSCBS")]
        public NFe_UB_15 IBSCBS { get; set; }

        [XmlElement("gIBSCBSMono")]
        public NFe_UB_84 IBS_CBS_Mono { get; set; }

        [XmlElement("gTransfCred")]
        public NFe_UB_106 TransfCredito { get; set; }
    }

    [Serializable]
    public partial class NFe_UB_15
    {
        [XmlElement("vBC")]
        public string BaseCalculo { get; set; }

        [XmlElement("gIBSUF")]
        public NFe_UB_17 IBS_Uf { get; set; }

        [XmlElement("gIBSMun")]
        public NFe_UB_36 IBS_Mun { get; set; }

        [XmlElement("vIBS")]
        public string Valor { get; set; }

        [XmlElement("gCBS")]
        public NFe_UB_55 CBS { get; set; }

        [XmlElement("gTribRegular")]
        public NFe_UB_68 TributacaoRegular { get; set; }

        /// <summary>
        /// Both credit groups share NFe_UB_73_78. Only the element name, gIBSCredPres or
        /// gCBSCredPres, tells which tax a given instance belongs to.
        /// </summary>
        [XmlElement("gIBSCredPres")]
        public NFe_UB_73_78 IBS_CreditoPresumido { get; set; }

        [XmlElement("gCBSCredPres")]
        public NFe_UB_73_78 CBS_CreditoPresumido { get; set; }

        [XmlElement("gTribCompraGov")]
        public NFe_UB_82a TributacaoCompraGov { get; set; }
    }

    /// <summary>
    /// NFe_UB_17, NFe_UB_36 and NFe_UB_55 share one layout and reuse the same three subgroup types.
    /// They differ only in the rate and value element names (pIBSUF/vIBSUF, pIBSMun/vIBSMun,
    /// pCBS/vCBS). Changing a shared subgroup type therefore changes all three.
    /// </summary>
    [Serializable]
    public class NFe_UB_17
    {
        [XmlElement("pIBSUF")]
        public string Aliquota { get; set; }

        [XmlElement("gDif")]
        public NFe_UB_21_40_55 Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public NFe_UB_24_43_55 Devolucao { get; set; }

        [XmlElement("gRed")]
        public NFe_UB_26_45_55 Reducao { get; set; }

        [XmlElement("vIBSUF")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Bound to the gDif element in each of NFe_UB_17, NFe_UB_36 and NFe_UB_55.
    /// </summary>
    [Serializable]
    public class NFe_UB_21_40_55
    {
        [XmlElement("pDif")]
        public string Percentual { get; set; }

        [XmlElement("vDif")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Bound to gDevTrib in the same three parents, holding only vDevTrib.
    /// </summary>
    [Serializable]
    public class NFe_UB_24_43_55
    {
        [XmlElement("vDevTrib")]
        public string ValorDevolucao { get; set; }
    }

    /// <summary>
    /// Bound to gRed in the same three parents. The reduction rate and the effective rate are
    /// separate strings, and nothing here derives one from the other.
    /// </summary>
    [Serializable]
    public class NFe_UB_26_45_55
    {
        [XmlElement("pRedAliq")]
        public string AliquotaReducao { get; set; }

        [XmlElement("pAliqEfet")]
        public string AliquotaEfetiva { get; set; }
    }

    [Serializable]
    public class NFe_UB_36
    {
        [XmlElement("pIBSMun")]
        public string Aliquota { get; set; }

        [XmlElement("gDif")]
        public NFe_UB_21_40_55 Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public NFe_UB_24_43_55 Devolucao { get; set; }

        [XmlElement("gRed")]
        public NFe_UB_26_45_55 Reducao { get; set; }

        [XmlElement("vIBSMun")]
        public string Valor { get; set; }
    }

    [Serializable]
    public class NFe_UB_55
    {
        [XmlElement("pCBS")]
        public string Aliquota { get; set; }

        [XmlElement("gDif")]
        public NFe_UB_21_40_55 Diferimento { get; set; }

        [XmlElement("gDevTrib")]
        public NFe_UB_24_43_55 Devolucao { get; set; }

        [XmlElement("gRed")]
        public NFe_UB_26_45_55 Reducao { get; set; }

        [XmlElement("vCBS")]
        public string Valor { get; set; }
    }

    [Serializable]
    public class NFe_UB_68
    {
        /// <summary>
        /// Unlike NFe_UB_12, every element here carries the Reg suffix, so the property CST maps to
        /// CSTReg rather than CST.
        /// </summary>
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
    public partial class NFe_UB_73_78
    {
        /// <summary>
        /// The property named CST is bound to cCredPres, not to any CST element, and ValorCondSus
        /// is bound to vCredPresCondSus.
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

    /// <summary>
    /// Holds one rate/value pair each for IBS UF, IBS Mun and CBS. The element names here
    /// (pAliqIBSUF, vTribIBSUF and so on) differ from those in NFe_UB_68.
    /// </summary>
    [Serializable]
    public class NFe_UB_82a
    {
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

    /// <summary>
    /// Its four subgroups are separate nullable properties next to the two item totals. gMonoReten
    /// and gMonoRet differ only by a suffix yet bind to different types.
    /// </summary>
    [Serializable]
    public class NFe_UB_84
    {
        [XmlElement("gMonoPadrao")]
        public NFe_UB_84a MonoPadrao { get; set; }

        [XmlElement("gMonoReten")]
        public NFe_UB_90 Retencao { get; set; }

        [XmlElement("gMonoRet")]
        public NFe_UB_94 RetencaoAnterior { get; set; }

        [XmlElement("gMonoDif")]
        public NFe_UB_99 Diferimento { get; set; }

        [XmlElement("vTotIBSMonoItem")]
        public string TotalIBS { get; set; }

        [XmlElement("vTotCBSMonoItem")]
        public string TotalCBS { get; set; }
    }

    [Serializable]
    public class NFe_UB_84a
    {
        [XmlElement("qBCMono")]
        public string BaseCalculo { get; set; }

        [XmlElement("adRemIBS")]
        public string AliquotaAdRemIBS { get; set; }

        [XmlElement("adRemCBS")]
        public string AliquotaAdRemCBS { get; set; }

        [XmlElement("vIBSMono")]
        public string ValorMonoIBS { get; set; }

        [XmlElement("vCBSMono")]
        public string ValorMonoCBS { get; set; }
    }

    /// <summary>
    /// NFe_UB_90 and NFe_UB_94 have identical property names and differ only in element suffixes
    /// (Reten versus Ret). Data read into one cannot be written through the other without changing
    /// the element names.
    /// </summary>
    [Serializable]
    public class NFe_UB_90
    {
        [XmlElement("qBCMonoReten")]
        public string QuantidadeBC { get; set; }

        [XmlElement("adRemIBSReten")]
        public string AliquotaAdRemIBS { get; set; }

        [XmlElement("vIBSMonoReten")]
        public string ValorIBSMono { get; set; }

        [XmlElement("adRemCBSReten")]
        public string AliquotaAdRemCBS { get; set; }

        [XmlElement("vCBSMonoReten")]
        public string ValorCBSMono { get; set; }
    }

    [Serializable]
    public class NFe_UB_94
    {
        [XmlElement("qBCMonoRet")]
        public string QuantidadeBC { get; set; }

        [XmlElement("adRemIBSRet")]
        public string AliquotaAdRemIBS { get; set; }

        [XmlElement("vIBSMonoRet")]
        public string ValorIBSMono { get; set; }

        [XmlElement("adRemCBSRet")]
        public string AliquotaAdRemCBS { get; set; }

        [XmlElement("vCBSMonoRet")]
        public string ValorCBSMono { get; set; }
    }

    [Serializable]
    public class NFe_UB_99
    {
        [XmlElement("pDifIBS")]
        public string PercentualIBS { get; set; }

        [XmlElement("vIBSMonoDif")]
        public string ValorMonoIBS { get; set; }

        [XmlElement("pDifCBS")]
        public string PercentualCBS { get; set; }

        [XmlElement("vCBSMonoDif")]
        public string ValorMonoCBS { get; set; }
    }

    [Serializable]
    public class NFe_UB_106
    {
        /// <summary>
        /// Uses the same element names vIBS and vCBS as other groups, but inside gTransfCred they
        /// bind to ValorIBS and ValorCBS.
        /// </summary>
        [XmlElement("vIBS")]
        public string ValorIBS { get; set; }

        [XmlElement("vCBS")]
        public string ValorCBS { get; set; }

        [XmlElement("gCredPresIBSZFM")]
        public NFe_UB_109 CreditoPresumidoIBS { get; set; }
    }

    [Serializable]
    public class NFe_UB_109
    {
        [XmlElement("tpCredPresIBSZFM")]
        public string TipoCreditoPresumido { get; set; }

        [XmlElement("vCredPresIBSZFM")]
        public string CreditoPresumido { get; set; }
    }

    /// <summary>
    /// No attributes are used here, so element names are exactly the property names, including
    /// their casing (ISSQNtot, retTrib). The Nfe_/NFe_ prefix of a type name has no effect on the
    /// XML element names.
    /// </summary>
    public class NFe_W
    {
        public NFe_W02 ICMSTot { get; set; }
        public Nfe_W17 ISSQNtot { get; set; }
        public Nfe_W23 retTrib { get; set; }
        public Nfe_W31 ISTot { get; set; }
        public Nfe_W34 IBSCBSTot { get; set; }
        public string vNFTot { get; set; }
    }

    public class Nfe_W31
    {
        public string vIS { get; set; }
    }

    public class Nfe_W34
    {
        [XmlElement("vBCIBSCBS")]
        public string BaseCalculo { get; set; }

        [XmlElement("gIBS")]
        public Nfe_W36 IBS { get; set; }

        [XmlElement("gCBS")]
        public Nfe_W50 CBS { get; set; }

        [XmlElement("gMono")]
        public Nfe_W57 Monofasica { get; set; }
    }

    /// <summary>
    /// Nfe_W36 and Nfe_W50 both bind vCredPres and vCredPresCondSus. The enclosing element, gIBS or
    /// gCBS, decides which class receives them.
    /// </summary>
    public class Nfe_W36
    {
        [XmlElement("gIBSUF")]
        public Nfe_W37 IBSUF { get; set; }

        [XmlElement("gIBSMun")]
        public Nfe_W42 IBSMunicipio { get; set; }

        [XmlElement("vIBS")]
        public string Valor { get; set; }

        [XmlElement("vCredPres")]
        public string CredPresumido { get; set; }

        [XmlElement("vCredPresCondSus")]
        public string CredPresumidoCondSus { get; set; }
    }

    public class Nfe_W37
    {
        [XmlElement("vDif")]
        public string ValorDif { get; set; }

        [XmlElement("vDevTrib")]
        public string ValorDevolucao { get; set; }

        [XmlElement("vIBSUF")]
        public string ValorTotal { get; set; }
    }

    public class Nfe_W42
    {
        [XmlElement("vDif")]
        public string ValorDif { get; set; }

        [XmlElement("vDevTrib")]
        public string ValorDevolucao { get; set; }

        [XmlElement("vIBSMun")]
        public string ValorTotal { get; set; }
    }

    public class Nfe_W50
    {
        [XmlElement("vDif")]
        public string ValorDif { get; set; }

        [XmlElement("vDevTrib")]
        public string ValorDevolucao { get; set; }

        [XmlElement("vCBS")]
        public string Valor { get; set; }

        [XmlElement("vCredPres")]
        public string CredPresumido { get; set; }

        [XmlElement("vCredPresCondSus")]
        public string CredPresumidoCondSus { get; set; }
    }

    /// <summary>
    /// The Reten and Ret suffixes are distinct elements: ValorIBSRetencao reads vIBSMonoReten and
    /// ValorIBSRetidoAnt reads vIBSMonoRet, mirroring NFe_UB_90 and NFe_UB_94.
    /// </summary>
    public class Nfe_W57
    {
        [XmlElement("vIBSMono")]
        public string ValorIBS { get; set; }

        [XmlElement("vCBSMono")]
        public string ValorCBS { get; set; }

        [XmlElement("vIBSMonoReten")]
        public string ValorIBSRetencao { get; set; }

        [XmlElement("vCBSMonoReten")]
        public string ValorCBSRetencao { get; set; }

        [XmlElement("vIBSMonoRet")]
        public string ValorIBSRetidoAnt { get; set; }

        [XmlElement("vCBSMonoRet")]
        public string ValorCBSRetidoAnt { get; set; }
    }

    public class NFe_X
    {
        public string modFrete { get; set; }

        [XmlElement("transporta")]
        public NFe_X03 Transportador { get; set; }

        [XmlElement("retTransp")]
        public NFe_X11 RetencaoICMS { get; set; }

        [XmlElement("veicTransp")]
        public NFe_X18 Veiculo { get; set; }

        [XmlElement("reboque")]
        public NFe_X22 Reboque { get; set; }

        /// <summary>
        /// XmlElement on a List makes each vol a direct child of this group with no wrapping
        /// element. Three consecutive vol elements become three entries in document order.
        /// </summary>
        [XmlElement("vol")]
        public List<NFe_X26> Volumes { get; set; }

        /// <summary>
        /// Same flat mapping as Volumes: each lacres element becomes one NFe_X33 entry.
        /// </summary>
        [XmlElement("lacres")]
        public List<NFe_X33> Lacres { get; set; }
    }

    /// <summary>
    /// NFe_X18 and NFe_X22 have the same members but are separate types, bound to veicTransp and
    /// reboque respectively.
    /// </summary>
    public class NFe_X18
    {
        public string placa { get; set; }
        public string UF { get; set; }
        public string RNTC { get; set; }
    }

    public class NFe_X22
    {
        public string placa { get; set; }
        public string UF { get; set; }
        public string RNTC { get; set; }
    }

    public class NFe_X33
    {
        public string nLacre { get; set; }
    }

    public class NFe_Y
    {
        [XmlElement("fat")]
        public NFe_Y02 Fatura { get; set; }

        /// <summary>
        /// Each dup element maps directly to one list entry, in document order, without a wrapper.
        /// </summary>
        [XmlElement("dup")]
        public List<NFe_Y07> Duplicatas { get; set; }
    }

    public class NFe_Y07
    {
        public string nDup { get; set; }
        public string dVenc { get; set; }
        public string vDup { get; set; }
    }

    /// <summary>
    /// tPag, vPag and card exist both at this level and inside every detPag entry. Both may be
    /// filled, and no code here keeps them consistent.
    /// </summary>
    public class NFe_YA
    {
        public string tPag { get; set; }
        public string vPag { get; set; }
        public NFe_YA04 card { get; set; }

        [XmlElement("detPag")]
        public List<NFe_YA01> Detalhes { get; set; }

        public string vTroco { get; set; }
    }

    public class NFe_YA01
    {
        public string indPag { get; set; }
        public string tPag { get; set; }
        public string xPag { get; set; }
        public string vPag { get; set; }
        public NFe_YA04 card { get; set; }
    }

    public class NFe_Z
    {
        public string infAdFisco { get; set; }
        public string infCpl { get; set; }

        /// <summary>
        /// obsCont repeats as a flat list, while obsFisco below is a single object rather than a
        /// list.
        /// </summary>
        [XmlElement("obsCont")]
        public List<NFe_Z04> ObservacaoContribuiente { get; set; }

        [XmlElement("obsFisco")]
        public NFe_Z07 ObservacaoFisco { get; set; }

        [XmlElement("procRef")]
        public NFe_Z10 ProcessoReferenciado { get; set; }
    }

    public class NFe_Z04
    {
        /// <summary>
        /// This is written as an attribute of obsCont, not as a child element. NFe_Z07 stores the
        /// same name as an attribute as well.
        /// </summary>
        [XmlAttribute]
        public string xCampo { get; set; }

        public string xTexto { get; set; }
    }

    public class NFe_Z07
    {
        /// <summary>
        /// As in NFe_Z04, XmlAttribute is set here, so xCampo is written as an attribute.
        /// </summary>
        [XmlAttribute]
        public string xCampo { get; set; }
        public string xTexto { get; set; }
    }

    public class NFe_Z10
    {
        public string nProc { get; set; }
        public string indProc { get; set; }
    }

    public class NFe_ZA
    {
        public string UFSaidaPais { get; set; }
        public string UFEmbarq { get; set; }
        public string xLocExporta { get; set; }
        public string xLocEmbarq { get; set; }
        public string xLocDespacho { get; set; }
    }

    public class NFe_ZB
    {
        public string xNEmp { get; set; }
        public string xPed { get; set; }
        public string xCont { get; set; }
    }

    public class NFe_ZC
    {
        public string safra { get; set; }

        /// <summary>
        /// ref is a C# keyword, so the property carries another name and is bound to the ref
        /// element by the attribute.
        /// </summary>
        [XmlElement("ref")]
        public string referencia { get; set; }

        [XmlElement("forDia")]
        public NFe_ZC04 Fornecimento { get; set; }

        [XmlElement("deduc")]
        public NFe_ZC10 Deducoes { get; set; }
    }

    /// <summary>
    /// Bound to infNFeSupl in NFe_Root. qrCode and urlChave are matched by property name and held
    /// as plain text.
    /// </summary>
    public class NFe_ZX
    {
        public string qrCode { get; set; }
        public string urlChave { get; set; }
    }
}
