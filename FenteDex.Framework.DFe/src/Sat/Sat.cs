/*
 * Maps the CFe document to XmlSerializer types. Sat_Root_Envio is the CFe root holding a Sat_A as
 * infCFe plus a Signature, and Sat_Root groups it with the cancellation root under infSat. Sat_A
 * fans out into identification, issuer, recipient, delivery, item, totals, payment and
 * additional-info classes, whose XmlElement names often differ from their C# names. Every leaf
 * value is a string written verbatim, and null members are omitted. Which optional groups appear,
 * such as which ICMS, PIS or COFINS variant, therefore depends only on which properties the caller
 * sets.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace FenteDex.Framework.DFe.Sat
{
    /// <summary>
    /// Content of infCFe: four attributes followed by the ide, emit, dest, entrega, det, total,
    /// pgto, infAdic and obsFisco elements.
    /// </summary>
    public class Sat_A
    {
        /// <summary>
        /// Id, versao, versaoDadosEnt and versaoSB are attributes of infCFe, not child elements.
        /// Their C# names are used as the attribute names, so renaming a property changes the XML.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
        [XmlAttribute]
        public string versaoDadosEnt { get; set; }
        [XmlAttribute]
        public string versaoSB { get; set; }

        [XmlElement("ide")]
        public Sat_B Identificacao { get; set; }

        [XmlElement("emit")]
        public Sat_C Emitente { get; set; }

        [XmlElement("dest")]
        public Sat_E Destinatario { get; set; }

        [XmlElement("entrega")]
        public Sat_G Entrega { get; set; }

        /// <summary>
        /// Each Sat_H becomes its own det element directly under infCFe, in list order. A null or
        /// empty list writes no det at all.
        /// </summary>
        [XmlElement("det")]
        public List<Sat_H> Produtos { get; set; }

        [XmlElement("total")]
        public Sat_W Total { get; set; }

        [XmlElement("pgto")]
        public Sat_WA Pagto { get; set; }

        [XmlElement("infAdic")]
        public Sat_Z InfAdicional { get; set; }

        /// <summary>
        /// Repeats as obsFisco elements under infCFe, one per Sat_ZA, with no wrapper element.
        /// </summary>
        [XmlElement("obsFisco")]
        public List<Sat_ZA> ObsFisco { get; set; }

    }

    #region :: Identificação

    /// <summary>
    /// Identification block written as ide. Every field is a string written as given, so any
    /// padding or leading zeros come only from the value itself.
    /// </summary>
    public class Sat_B
    {
        [XmlElement("cUF")]
        public string UF { get; set; }

        [XmlElement("cNF")]
        public string CodigoNf { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("nserieSAT")]
        public string NumeroSerieSAT { get; set; }

        [XmlElement("nCFe")]
        public string NumeroCFe { get; set; }

        /// <summary>
        /// Date and time travel as two separate strings, and neither is parsed or formatted here.
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        [XmlElement("hEmi")]
        public string HoraEmissao { get; set; }

        [XmlElement("cDV")]
        public string codigoVerifChaveAcesso { get; set; }

        [XmlElement("tpAmb")]
        public string TpAmb { get; set; }

        /// <summary>
        /// Written as a CNPJ element inside ide, separate from the issuer's CNPJ in Sat_C.
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ_SoftwareHouse { get; set; }

        [XmlElement("signAC")]
        public string Sign_SoftwareHouse { get; set; }

        [XmlElement("assinaturaQRCODE")]
        public string AssinaturaQrcode { get; set; }

        [XmlElement("numeroCaixa")]
        public string NumeroCaixa { get; set; }
    }

    #endregion

    #region :: Emitente

    /// <summary>
    /// Issuer block written as emit, with its address nested as enderEmit through Sat_C05.
    /// </summary>
    public class Sat_C
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("xNome")]
        public string XNome { get; set; }

        [XmlElement("xFant")]
        public string XFant { get; set; }

        [XmlElement("enderEmit")]
        public Sat_C05 EnderEmit { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("IM")]
        public string IM { get; set; }

        [XmlElement("cRegTrib")]
        public string CRegTrib { get; set; }

        [XmlElement("cRegTribISSQN")]
        public string CRegTribISSQN { get; set; }
        
        [XmlElement("indRatISSQN")]
        public string IndRatISSQN { get; set; }
    }

    /// <summary>
    /// Issuer address fields only. Unlike Sat_G, this shape carries no UF element.
    /// </summary>
    public class Sat_C05
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("xMun")]
        public string Municipio { get; set; }

        [XmlElement("CEP")]
        public string CEP { get; set; }
    }

    #endregion

    #region :: Destinatario

    /// <summary>
    /// Recipient block written as dest. CNPJ and CPF are separate elements, and only the non-null
    /// ones are written.
    /// </summary>
    public class Sat_E
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }
    }

    #endregion

    #region :: Local Entrega

    /// <summary>
    /// Delivery address written as entrega; leaving Sat_A.Entrega null omits the whole block.
    /// </summary>
    public class Sat_G
    {
        [XmlElement("xLgr")]
        public string XLgr { get; set; }

        [XmlElement("nro")]
        public string Nro { get; set; }

        [XmlElement("xCpl")]
        public string XCpl { get; set; }

        [XmlElement("xBairro")]
        public string XBairro { get; set; }

        [XmlElement("xMun")]
        public string XMun { get; set; }

        [XmlElement("UF")]
        public string UF { get; set; }
    }

    #endregion

    #region :: Produtos

    /// <summary>
    /// One item, written as det. nItem is an attribute on det, while prod, imposto, impostoDevol
    /// and infAdProd are child elements.
    /// </summary>
    public class Sat_H
    {
        [XmlElement("prod")]
        public Sat_I Produto { get; set; }

        [XmlElement("imposto")]
        public Sat_M Imposto { get; set; }

        /// <summary>
        /// Reuses Sat_U, the same type as the ISSQN element in imposto, so both elements share one
        /// field set.
        /// </summary>
        [XmlElement("impostoDevol")]
        public Sat_U TributosDevolvidos { get; set; }

        /// <summary>
        /// Written as infAdProd wrapping Sat_V, whose own property is also named infAdProd, so the
        /// text ends up inside two nested infAdProd elements.
        /// </summary>
        [XmlElement("infAdProd")]
        public Sat_V InformacoesAdicionais { get; set; }

        [XmlAttribute]
        public string nItem { get; set; }
    }

    /// <summary>
    /// Product data written as prod. Amounts are strings, and nothing here checks that vProd
    /// matches qCom times vUnCom. For a qCom of 2 and a vUnCom of 5.00, a vProd of 10.00 has to be
    /// computed before assignment.
    /// </summary>
    public class Sat_I
    {
        [XmlElement("cProd")]
        public string cProd { get; set; }

        [XmlElement("cEAN")]
        public string cEAN { get; set; }

        [XmlElement("xProd")]
        public string xProd { get; set; }

        [XmlElement("NCM")]
        public string NCM { get; set; }

        [XmlElement("CEST")]
        public string CEST { get; set; }

        [XmlElement("CFOP")]
        public string CFOP { get; set; }

        [XmlElement("uCom")]
        public string uCom { get; set; }

        [XmlElement("qCom")]
        public string qCom { get; set; }

        [XmlElement("vUnCom")]
        public string vUnCom { get; set; }

        [XmlElement("vProd")]
        public string vProd { get; set; }

        [XmlElement("indRegra")]
        public string indRegra { get; set; }

        [XmlElement("vDesc")]
        public string vDesc { get; set; }

        [XmlElement("vOutro")]
        public string vOutro { get; set; }

        [XmlElement("vItem")]
        public string vItem { get; set; }

        [XmlElement("vRatDesc")]
        public string vRatDesc { get; set; }

        [XmlElement("vRatAcr")]
        public string vRatAcr { get; set; }

        /// <summary>
        /// Repeated obsFiscoDet elements inside prod, one per Sat_I17, with no wrapper.
        /// </summary>
        [XmlElement("obsFiscoDet")]
        public List<Sat_I17> obsFiscoDet { get; set; }
    }

    /// <summary>
    /// xCampoDet is an attribute of obsFiscoDet, while xTextoDet is a child element of it.
    /// </summary>
    public class Sat_I17
    {
        [XmlAttribute]
        public string xCampoDet { get; set; }

        [XmlElement("xTextoDet")]
        public string xTextoDet { get; set; }
    }

    /// <summary>
    /// Tax block written as imposto; only the tax groups left non-null are written.
    /// </summary>
    public class Sat_M
    {
        /// <summary>
        /// The element name vItem12741 also appears inside Sat_N, so it can occur at two levels of
        /// the same item.
        /// </summary>
        [XmlElement("vItem12741")]
        public string ValorTributos { get; set; }

        [XmlElement("ICMS")]
        public Sat_N ICMS { get; set; }

        [XmlElement("PIS")]
        public Sat_Q PIS { get; set; }

        [XmlElement("PISST")]
        public Sat_R PISST { get; set; }

        [XmlElement("COFINS")]
        public Sat_S COFINS { get; set; }

        [XmlElement("COFINSST")]
        public Sat_T COFINSST { get; set; }

        [XmlElement("ISSQN")]
        public Sat_U ISSQN { get; set; }
    }

    #region :: Obs. Fisco

    /// <summary>
    /// A free-form pair written as obsFisco, with the same two elements as CancSat_Z03.
    /// </summary>
    public class Sat_ZA
    {
        [XmlElement("xCampo")]
        public string xCampo { get; set; }

        [XmlElement("xTexto")]
        public string xTexto { get; set; }
    }

    #endregion

    #region :: CONFINS

    /// <summary>
    /// COFINS group with five optional variants. Setting only one decides which single child
    /// appears under COFINS, and setting several writes them all.
    /// </summary>
    public class Sat_S
    {
        [XmlElement("COFINSAliq")]
        public Sat_S02 COFINSAliq { get; set; }

        [XmlElement("COFINSQtde")]
        public Sat_S03 COFINSQtde { get; set; }

        [XmlElement("COFINSNT")]
        public Sat_S04 COFINSNT { get; set; }

        [XmlElement("COFINSSN")]
        public Sat_S05 COFINSSN { get; set; }

        [XmlElement("COFINSOutr")]
        public Sat_S06 COFINSOutr { get; set; }
    }

    /// <summary>
    /// Rate-based variant carrying vBC, pCOFINS and vCOFINS as independent strings; none is
    /// computed from the others.
    /// </summary>
    public class Sat_S02
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pCOFINS")]
        public string pCOFINS { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }
    }

    /// <summary>
    /// Quantity-based variant, using qBCProd and vAliqProd in place of vBC and pCOFINS.
    /// </summary>
    public class Sat_S03
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }
    }

    /// <summary>
    /// Sat_S04 and Sat_S05 hold only a CST, so choosing either writes a single CST child.
    /// </summary>
    public class Sat_S04
    {
        [XmlElement("CST")]
        public string CST { get; set; }
    }

    public class Sat_S05
    {
        [XmlElement("CST")]
        public string CST { get; set; }
    }

    /// <summary>
    /// Combines the fields of both the rate variant and the quantity variant.
    /// </summary>
    public class Sat_S06
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pCOFINS")]
        public string pCOFINS { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }
    }

    #endregion

    #region :: COFINSST

    /// <summary>
    /// COFINSST has no variants and no CST; its five values are written directly inside it.
    /// </summary>
    public class Sat_T
    {
        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pCOFINS")]
        public string pCOFINS { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }
    }

    #endregion

    #region :: DevTributos

    /// <summary>
    /// Field set shared by ISSQN and impostoDevol. Members left null are dropped from whichever
    /// element uses it.
    /// </summary>
    public class Sat_U
    {
        [XmlElement("vDeducISSQN")]
        public string vDeducISSQN { get; set; }

        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("vAliq")]
        public string vAliq { get; set; }

        [XmlElement("vISSQN")]
        public string vISSQN { get; set; }

        [XmlElement("cMunFG")]
        public string cMunFG { get; set; }

        [XmlElement("cListServ")]
        public string cListServ { get; set; }

        [XmlElement("cServTribMun")]
        public string cServTribMun { get; set; }

        [XmlElement("cNatOp")]
        public string cNatOp { get; set; }

        [XmlElement("indIncFisc")]
        public string indIncFisc { get; set; }
    }

    public class Sat_V
    {
        [XmlElement("infAdProd")]
        public string InformacoesAdicionaisdoProduto { get; set; }
    }

    #endregion

    #region :: PIS

    /// <summary>
    /// PIS group laid out like Sat_S: five optional variants, of which only the non-null ones are
    /// written.
    /// </summary>
    public class Sat_Q
    {
        [XmlElement("PISAliq")]
        public Sat_Q02 PISAliq { get; set; }

        [XmlElement("PISQtde")]
        public Sat_Q03 PISQtde { get; set; }

        [XmlElement("PISNT")]
        public Sat_Q04 PISNT { get; set; }

        [XmlElement("PISSN")]
        public Sat_Q05 PISSN { get; set; }

        [XmlElement("PISOutr")]
        public Sat_Q06 PISOutr { get; set; }
    }

    public class Sat_Q02
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pPIS")]
        public string pPIS { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }
    }

    public class Sat_Q03
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }
    }

    /// <summary>
    /// Like their COFINS counterparts, Sat_Q04 and Sat_Q05 hold only CST.
    /// </summary>
    public class Sat_Q04
    {
        [XmlElement("CST")]
        public string CST { get; set; }
    }

    public class Sat_Q05
    {
        [XmlElement("CST")]
        public string CST { get; set; }
    }

    /// <summary>
    /// Union of the rate and quantity PIS fields.
    /// </summary>
    public class Sat_Q06
    {
        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pPIS")]
        public string pPIS { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }
    }

    #endregion

    #region :: PIS-ST

    /// <summary>
    /// PISST mirrors Sat_T, with no CST and no variants.
    /// </summary>
    public class Sat_R
    {
        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("pPIS")]
        public string pPIS { get; set; }

        [XmlElement("qBCProd")]
        public string qBCProd { get; set; }

        [XmlElement("vAliqProd")]
        public string vAliqProd { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }
    }

    #endregion

    #region :: ICMS

    /// <summary>
    /// ICMS group where one of four variant properties is set to choose the child element, and each
    /// null variant is omitted. This vItem12741 is written inside ICMS, apart from the one in
    /// imposto.
    /// </summary>
    public class Sat_N
    {
        [XmlElement("vItem12741")]
        public string ValorTributos { get; set; }

        [XmlElement("ICMS00")]
        public Sat_N02 ICMS00 { get; set; }

        [XmlElement("ICMS40")]
        public Sat_N03 ICMS40 { get; set; }

        [XmlElement("ICMSSN102")]
        public Sat_N04 ICMSSN102 { get; set; }

        [XmlElement("ICMSSN900")]
        public Sat_N05 ICMSSN900 { get; set; }
    }

    /// <summary>
    /// ICMS00 carries origin, CST, pICMS and vICMS, with Origem written under the element name
    /// Orig.
    /// </summary>
    public class Sat_N02
    {
        [XmlElement("Orig")]
        public string Origem { get; set; }

        [XmlElement("CST")]
        public string CST { get; set; }

        [XmlElement("pICMS")]
        public string pICMS { get; set; }

        [XmlElement("vICMS")]
        public string vICMS { get; set; }
    }

    /// <summary>
    /// ICMS40 has no rate or value, only Orig and CST.
    /// </summary>
    public class Sat_N03
    {
        [XmlElement("Orig")]
        public string Origem { get; set; }

        [XmlElement("CST")]
        public string CST { get; set; }
    }

    /// <summary>
    /// The SN variants carry CSOSN in place of CST. ICMSSN102 has no amounts, while ICMSSN900 adds
    /// pICMS and vICMS.
    /// </summary>
    public class Sat_N04
    {
        [XmlElement("Orig")]
        public string Origem { get; set; }

        [XmlElement("CSOSN")]
        public string CSOSN { get; set; }
    }

    public class Sat_N05
    {
        [XmlElement("Orig")]
        public string Origem { get; set; }

        [XmlElement("CSOSN")]
        public string CSOSN { get; set; }

        [XmlElement("pICMS")]
        public string pICMS { get; set; }

        [XmlElement("vICMS")]
        public string vICMS { get; set; }
    }

    #endregion

    #endregion

    #region :: ENVIO ::

    /// <summary>
    /// When serialized on its own this becomes the CFe root. The document data goes in infCFe, and
    /// Signature is a sibling element named after the property.
    /// </summary>
    [Serializable]
    [XmlRoot("CFe")]
    public class Sat_Root_Envio
    {
        [XmlElement("infCFe")]
        public Sat_A Sat { get; set; }

        /// <summary>
        /// A string, so any XML assigned here is escaped as text.
        /// </summary>
        public string Signature { get; set; }
    }
    #endregion

    #region ::  TOTAIS GERAIS ::

    /// <summary>
    /// Totals written as total: the ICMSTot, ISSQNtot and DescAcrEntr blocks followed by vCFe.
    /// </summary>
    public class Sat_W
    {
        [XmlElement("ICMSTot")]
        public Sat_W02 ICMSTot { get; set; }

        [XmlElement("ISSQNtot")]
        public Sat_W12 ISSQNtot { get; set; }

        [XmlElement("DescAcrEntr")]
        public Sat_W19 DescAcrEntr { get; set; }

        /// <summary>
        /// Taken as given; it is never summed from the det items here.
        /// </summary>
        [XmlElement("vCFe")]
        public string vCFe { get; set; }
    }

    public class Sat_W02
    {
        [XmlElement("vICMS")]
        public string vICMS { get; set; }

        [XmlElement("vProd")]
        public string vProd { get; set; }

        [XmlElement("vDesc")]
        public string vDesc { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }

        [XmlElement("vPISST")]
        public string vPISST { get; set; }

        [XmlElement("vCOFINSST")]
        public string vCOFINSST { get; set; }

        [XmlElement("vOutro")]
        public string vOutro { get; set; }
    }

    /// <summary>
    /// ISSQN totals. vPIS and vCOFINS reuse the element names of Sat_W02 but sit in a separate
    /// block.
    /// </summary>
    public class Sat_W12
    {
        [XmlElement("vBC")]
        public string vBC { get; set; }

        [XmlElement("vISS")]
        public string vISS { get; set; }

        [XmlElement("vPIS")]
        public string vPIS { get; set; }

        [XmlElement("vCOFINS")]
        public string vCOFINS { get; set; }

        [XmlElement("vPISST")]
        public string vPISST { get; set; }

        [XmlElement("vCOFINSST")]
        public string vCOFINSST { get; set; }
    }

    /// <summary>
    /// Subtotal discount, surcharge and vCFeLei12741, written together as DescAcrEntr.
    /// </summary>
    public class Sat_W19
    {
        [XmlElement("vDescSubtot")]
        public string vDescSubtot { get; set; }

        [XmlElement("vAcresSubtot")]
        public string vAcresSubtot { get; set; }

        [XmlElement("vCFeLei12741")]
        public string vCFeLei12741 { get; set; }
    }

    #endregion

    #region :: INF. PAGAMENTO ::

    /// <summary>
    /// Payments written as pgto. Each Sat_WA02 is its own MP element in list order, followed by
    /// vTroco.
    /// </summary>
    public class Sat_WA
    {
        [XmlElement("MP")]
        public List<Sat_WA02> MP { get; set; }

        [XmlElement("vTroco")]
        public string vTroco { get; set; }
    }

    /// <summary>
    /// Leaving cAdmC null writes only cMP and vMP for that payment.
    /// </summary>
    public class Sat_WA02
    {
        [XmlElement("cMP")]
        public string cMP { get; set; }

        [XmlElement("vMP")]
        public string vMP { get; set; }

        [XmlElement("cAdmC")]
        public string cAdmC { get; set; }
    }

    #endregion

    #region :: INF. ADICIONAIS ::

    /// <summary>
    /// Additional info written as infAdic, holding the single infCpl text.
    /// </summary>
    public class Sat_Z
    {
        [XmlElement("infCpl")]
        public string infCpl { get; set; }
    }

    #endregion

    #region :: RAIZ ::

    /// <summary>
    /// Groups the CFe and CFeCanc roots under infSat. With no XmlElement given, element names come
    /// from the property names, and a null one is omitted. The XmlRoot names on the two nested
    /// types apply only when they are serialized on their own.
    /// </summary>
    [Serializable]
    [XmlRoot("infSat")]
    public class Sat_Root
    {
        public Sat_Root_Envio CFe { get; set; }

        public Sat_Root_Cancelamento CFeCanc { get; set; }
    }

    #endregion
}
