/*
 * Plain string holders for the remaining NF-e groups: identification, issuer and recipient with
 * their addresses, pick-up and delivery places, item product and fuel detail, item taxes, totals,
 * transport, billing, card, sugar-cane and technical-contact data. Each class maps to one XML
 * element and its properties to child elements of the same name, unless an XmlElement or
 * XmlAttribute says otherwise. Values stay text, so formatting them is the caller's task. The
 * totals in NFe_W02 share names with the decimal properties of NFe_M, which read the item values
 * back as numbers.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>ide: identification of the NF-e (group B). Tags as in the layout.</summary>
    public class NFe_B
    {
        /// <summary>
        /// IBGE code of the state; it is one of the parts of the 44-digit access key.
        /// </summary>
        public string cUF { get; set; }
        public string cNF { get; set; }
        public string natOp { get; set; }
        public string indPag { get; set; }
        public string mod { get; set; }
        public string serie { get; set; }
        public string nNF { get; set; }
        /// <summary>
        /// dhEmi carries date, time and UTC offset, while dEmi holds only a date; set the one the
        /// target layout asks for.
        /// </summary>
        public string dhEmi { get; set; }
        public string dEmi { get; set; }
        public string dhSaiEnt { get; set; }
        public string dSaiEnt { get; set; }
        public string hSaiEnt { get; set; }
        public string tpNF { get; set; }
        public string idDest { get; set; }
        public string cMunFG { get; set; }
        public string tpImp { get; set; }
        public string tpEmis { get; set; }
        /// <summary>
        /// Check digit of the access key, which also contains cUF and cNF.
        /// </summary>
        public string cDV { get; set; }
        /// <summary>
        /// 1 for production, 2 for homologation.
        /// </summary>
        public string tpAmb { get; set; }
        public string finNFe { get; set; }
        public string indFinal { get; set; }
        public string indPres { get; set; }
        public string indIntermed { get; set; }
        public string procEmi { get; set; }
        public string verProc { get; set; }
        /// <summary>
        /// Date-time and reason for entering contingency; they go with a contingency tpEmis.
        /// </summary>
        public string dhCont { get; set; }
        public string xJust { get; set; }

        /// <summary>
        /// Each referenced document becomes its own NFref element with no wrapping list element, so
        /// an empty list writes none. The list starts empty, so items can be added without a null
        /// check.
        /// </summary>
        [XmlElement("NFref")]
        public List<NFe_B12a> NFReferenciada { get; set; } = new List<NFe_B12a>();
    }

    /// <summary>refNF / refNFP: a referenced model 1/1A or producer invoice.</summary>
    public class NFe_B14
    {
        public string cUF { get; set; }
        /// <summary>
        /// Year and month of the referenced document, as YYMM.
        /// </summary>
        public string AAMM { get; set; }
        /// <summary>
        /// CNPJ and CPF are alternatives; set one and leave the other null.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string mod { get; set; }
        public string serie { get; set; }
        public string nNF { get; set; }
        /// <summary>
        /// A referenced CT-e key sits in this type too, next to the model 1/1A fields.
        /// </summary>
        public string refCTe { get; set; }
    }

    /// <summary>emit: the issuer (group C).</summary>
    public class NFe_C
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }

        /// <summary>
        /// Written as enderEmit, not Endereco; the property name only serves code.
        /// </summary>
        [XmlElement("enderEmit")]
        public NFe_C05 Endereco { get; set; }

        /// <summary>
        /// IE, IEST, IM and CNAE follow the address because the schema sequence puts them there,
        /// and the serializer writes elements in declaration order.
        /// </summary>
        public string IE { get; set; }
        public string IEST { get; set; }
        public string IM { get; set; }
        public string CNAE { get; set; }
        /// <summary>
        /// Tax regime code; 1 marks Simples Nacional, whose ICMS items then use CSOSN instead of
        /// CST.
        /// </summary>
        public string CRT { get; set; }
    }

    /// <summary>enderEmit: the issuer's address.</summary>
    public class NFe_C05
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
    }

    /// <summary>dest: the recipient (group E).</summary>
    public class NFe_E
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        /// <summary>
        /// For a foreign recipient, which has neither CNPJ nor CPF.
        /// </summary>
        public string idEstrangeiro { get; set; }
        public string xNome { get; set; }

        /// <summary>
        /// Written as enderDest; the NFe_E05 type reuses every field of NFe_C05.
        /// </summary>
        [XmlElement("enderDest")]
        public NFe_E05 Endereco { get; set; }

        /// <summary>
        /// Recipient's IE indicator; for example 9 marks a recipient that does not pay ICMS, which
        /// then has no IE.
        /// </summary>
        public string indIEDest { get; set; }
        public string IE { get; set; }
        public string ISUF { get; set; }
        public string IM { get; set; }
        public string email { get; set; }
    }

    /// <summary>enderDest: the recipient's address.</summary>
    public class NFe_E05 : NFe_C05
    {
    }

    /// <summary>retirada / entrega: a pick-up or delivery place (groups F and G).</summary>
    public class NFe_G
    {
        /// <summary>
        /// CNPJ or CPF of the place's owner; only one of them is set.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
        public string email { get; set; }
        public string IE { get; set; }
    }

    /// <summary>
    /// Takes every field of NFe_G unchanged; only the type differs.
    /// </summary>
    public class NFe_F : NFe_G
    {
    }

    /// <summary>prod: the product of an item (group I).</summary>
    public class NFe_I
    {
        public string cProd { get; set; }
        /// <summary>
        /// GTIN of the item; cEANTrib below is that of the taxable unit.
        /// </summary>
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string CEST { get; set; }
        public string indEscala { get; set; }
        public string CNPJFab { get; set; }
        public string cBenef { get; set; }
        public string EXTIPI { get; set; }
        /// <summary>
        /// Operation code; its first digit tells in-state, interstate or foreign operations.
        /// </summary>
        public string CFOP { get; set; }
        public string uCom { get; set; }
        /// <summary>
        /// Commercial quantity and unit price; vProd is normally qCom times vUnCom, but nothing
        /// here computes or checks it.
        /// </summary>
        public string qCom { get; set; }
        public string vUnCom { get; set; }
        public string vProd { get; set; }
        public string cEANTrib { get; set; }
        public string uTrib { get; set; }
        /// <summary>
        /// qTrib and vUnTrib express the same item in the taxable unit uTrib, which may differ from
        /// uCom.
        /// </summary>
        public string qTrib { get; set; }
        public string vUnTrib { get; set; }
        public string vFrete { get; set; }
        public string vSeg { get; set; }
        public string vDesc { get; set; }
        public string vOutro { get; set; }
        /// <summary>
        /// 1 when the item's vProd enters the invoice total vProd, 0 when it does not.
        /// </summary>
        public string indTot { get; set; }

        /// <summary>
        /// Written as obsItem; the property name differs from the element.
        /// </summary>
        [XmlElement("obsItem")]
        public string obsFiscoDet { get; set; }

        public string xPed { get; set; }
        public string nItemPed { get; set; }
        public string nFCI { get; set; }

        /// <summary>
        /// Written as comb; left null for items without fuel detail.
        /// </summary>
        [XmlElement("comb")]
        public NFe_LA01 Combustiveis { get; set; }

        public string vItem { get; set; }
    }

    /// <summary>comb: fuel detail of an item (group LA).</summary>
    public class NFe_LA01
    {
        public string cProdANP { get; set; }
        public string descANP { get; set; }
        public string pGLP { get; set; }
        public string pGNn { get; set; }
        public string pGNi { get; set; }
        public string vPart { get; set; }
        public string CODIF { get; set; }
        public string qTemp { get; set; }
        public string UFCons { get; set; }
        /// <summary>
        /// CIDE and encerrante are nested groups, written as child elements named after the
        /// properties.
        /// </summary>
        public NFe_LA07 CIDE { get; set; }
        public NFe_LA11 encerrante { get; set; }
        public string pBio { get; set; }
        /// <summary>
        /// Unlike NFReferenciada, this list has no initializer, so it stays null until it is
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<NFe_LA18> origComb { get; set; }
    }

    /// <summary>encerrante: pump readings of a fuel item.</summary>
    public class NFe_LA11
    {
        public string nBico { get; set; }
        public string nBomba { get; set; }
        public string nTanque { get; set; }
        /// <summary>
        /// Pump meter reading at the start and at the end of the supply.
        /// </summary>
        public string vEncIni { get; set; }
        public string vEncFin { get; set; }
    }

    /// <summary>ICMSUFDest: ICMS shared between states (group NA).</summary>
    public class NFe_NA
    {
        public string vBCUFDest { get; set; }
        public string vBCFCPUFDest { get; set; }
        /// <summary>
        /// Rates in percent; the amounts at the end of the class are their results, which nothing
        /// here computes.
        /// </summary>
        public string pFCPUFDest { get; set; }
        public string pICMSUFDest { get; set; }
        public string pICMSInter { get; set; }
        public string pICMSInterPart { get; set; }
        public string vFCPUFDest { get; set; }
        /// <summary>
        /// Read by NFe_M.vICMSUFDest as a number, with 0 when unset.
        /// </summary>
        public string vICMSUFDest { get; set; }
        public string vICMSUFRemet { get; set; }
    }

    /// <summary>IPI of an item (group O).</summary>
    public class NFe_O
    {
        public string CNPJProd { get; set; }
        public string cSelo { get; set; }
        public string qSelo { get; set; }
        public string cEnq { get; set; }
        /// <summary>
        /// IPITrib covers taxed IPI and IPINT non-taxed IPI; an item carries one of the two.
        /// </summary>
        public NFe_O07 IPITrib { get; set; }
        public NFe_O08 IPINT { get; set; }
        public string CST { get; set; }
        public string pIPI { get; set; }
        public string vBC { get; set; }
        public string vIPI { get; set; }
    }

    /// <summary>IPITrib: taxed IPI.</summary>
    public class NFe_O07
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pIPI { get; set; }
        /// <summary>
        /// qUnid and vUnid replace vBC and pIPI when IPI is charged per unit.
        /// </summary>
        public string qUnid { get; set; }
        public string vUnid { get; set; }
        public string vIPI { get; set; }
    }

    /// <summary>II: import tax (group P).</summary>
    public class NFe_P
    {
        public string vBC { get; set; }
        public string vDespAdu { get; set; }
        public string vII { get; set; }
        /// <summary>
        /// IOF is part of the import group, together with customs expenses and the II value.
        /// </summary>
        public string vIOF { get; set; }
    }

    /// <summary>PISST (group R).</summary>
    public class NFe_R
    {
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vPIS { get; set; }
        /// <summary>
        /// Tells whether the PISST value enters the invoice total.
        /// </summary>
        public string indSomaPISST { get; set; }
    }

    /// <summary>COFINSST (group T).</summary>
    public class NFe_T
    {
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vCOFINS { get; set; }
        public string indSomaCOFINSST { get; set; }
    }

    /// <summary>ISSQN of a service item (group U).</summary>
    public class NFe_U
    {
        public string vBC { get; set; }
        public string vAliq { get; set; }
        public string vISSQN { get; set; }
        public string cMunFG { get; set; }
        public string cListServ { get; set; }
        public string vDeducao { get; set; }
        public string vOutro { get; set; }
        public string vDescIncond { get; set; }
        public string vDescCond { get; set; }
        public string vISSRet { get; set; }
        public string indISS { get; set; }
        public string cServico { get; set; }
        public string cMun { get; set; }
        public string cPais { get; set; }
        public string nProcesso { get; set; }
        public string indIncentivo { get; set; }
    }

    /// <summary>ICMSTot: the invoice totals (group W02).</summary>
    public class NFe_W02
    {
        /// <summary>
        /// The ICMS, FCP, monophase, interstate, PIS and COFINS totals share their names with
        /// decimal properties of NFe_M, which read each item's values as numbers.
        /// </summary>
        public string vBC { get; set; }
        public string vICMS { get; set; }
        public string vICMSDeson { get; set; }
        public string vFCPUFDest { get; set; }
        public string vICMSUFDest { get; set; }
        public string vICMSUFRemet { get; set; }
        public string vFCP { get; set; }
        public string vBCST { get; set; }
        public string vST { get; set; }
        public string vFCPST { get; set; }
        public string vFCPSTRet { get; set; }
        public string qBCMono { get; set; }
        public string vICMSMono { get; set; }
        public string qBCMonoReten { get; set; }
        public string vICMSMonoReten { get; set; }
        public string qBCMonoRet { get; set; }
        public string vICMSMonoRet { get; set; }
        public string vProd { get; set; }
        public string vFrete { get; set; }
        public string vSeg { get; set; }
        public string vDesc { get; set; }
        public string vII { get; set; }
        public string vIPI { get; set; }
        public string vIPIDevol { get; set; }
        public string vPIS { get; set; }
        public string vCOFINS { get; set; }
        public string vOutro { get; set; }
        /// <summary>
        /// Invoice total; nothing here derives it from the other totals.
        /// </summary>
        public string vNF { get; set; }
        /// <summary>
        /// Approximate total of taxes on the invoice.
        /// </summary>
        public string vTotTrib { get; set; }
    }

    /// <summary>ISSQNtot: service totals (group W17).</summary>
    public class Nfe_W17
    {
        public string vServ { get; set; }
        public string vBC { get; set; }
        public string vISS { get; set; }
        public string vPIS { get; set; }
        public string vCOFINS { get; set; }
        /// <summary>
        /// Service completion date, unlike the amounts around it.
        /// </summary>
        public string dCompet { get; set; }
        public string vDeducao { get; set; }
        public string vOutro { get; set; }
        public string vDescIncond { get; set; }
        public string vDescCond { get; set; }
        public string vISSRet { get; set; }
        /// <summary>
        /// Special tax regime code for services.
        /// </summary>
        public string cRegTrib { get; set; }
    }

    /// <summary>retTrib: withheld taxes (group W23).</summary>
    public class Nfe_W23
    {
        public string vRetPIS { get; set; }
        public string vRetCOFINS { get; set; }
        public string vRetCSLL { get; set; }
        public string vBCIRRF { get; set; }
        public string vIRRF { get; set; }
        public string vBCRetPrev { get; set; }
        public string vRetPrev { get; set; }
    }

    /// <summary>transporta: the carrier (group X03).</summary>
    public class NFe_X03
    {
        /// <summary>
        /// CNPJ or CPF of the carrier; one of the two.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string IE { get; set; }
        public string xEnder { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
    }

    /// <summary>retTransp: ICMS withheld on transport (group X11).</summary>
    public class NFe_X11
    {
        public string vServ { get; set; }
        /// <summary>
        /// vICMSRet is vBCRet times pICMSRet / 100, for example a base of 500.00 at 12 gives 60.00;
        /// the caller does this computation.
        /// </summary>
        public string vBCRet { get; set; }
        public string pICMSRet { get; set; }
        public string vICMSRet { get; set; }
        public string CFOP { get; set; }
        public string cMunFG { get; set; }
    }

    /// <summary>vol: transported volumes (group X26).</summary>
    public class NFe_X26
    {
        /// <summary>
        /// Count of volumes; pesoL and pesoB are net and gross weight in kg.
        /// </summary>
        public string qVol { get; set; }
        public string esp { get; set; }
        public string marca { get; set; }
        public string nVol { get; set; }
        public string pesoL { get; set; }
        public string pesoB { get; set; }
    }

    /// <summary>fat: the bill (group Y02).</summary>
    public class NFe_Y02
    {
        public string nFat { get; set; }
        public string vOrig { get; set; }
        public string vDesc { get; set; }
        /// <summary>
        /// vLiq is vOrig less vDesc, for example 100.00 - 5.00 = 95.00; nothing here enforces it.
        /// </summary>
        public string vLiq { get; set; }
    }

    /// <summary>card: card data of a payment (group YA04).</summary>
    public class NFe_YA04
    {
        /// <summary>
        /// 1 for payment integrated with the automation system, 2 for non-integrated.
        /// </summary>
        public string tpIntegra { get; set; }
        public string CNPJ { get; set; }
        /// <summary>
        /// Card brand code; cAut is the authorization number.
        /// </summary>
        public string tBand { get; set; }
        public string cAut { get; set; }
    }

    /// <summary>forDia: daily sugar-cane supply (group ZC04).</summary>
    public class NFe_ZC04
    {
        /// <summary>
        /// Written as a dia attribute of the element rather than as a child; qtde stays a child
        /// element.
        /// </summary>
        [XmlAttribute]
        public string dia { get; set; }

        public string qtde { get; set; }
    }

    /// <summary>deduc: sugar-cane deductions (group ZC10).</summary>
    public class NFe_ZC10
    {
        public string xDed { get; set; }
        public string vDed { get; set; }
    }

    /// <summary>infRespTec: the technical party responsible (group ZD).</summary>
    public class NFe_ZD
    {
        public string CNPJ { get; set; }
        public string xContato { get; set; }
        public string email { get; set; }
        public string fone { get; set; }
        /// <summary>
        /// idCSRT and hashCSRT hold the CSRT identifier and its hash, set only when a CSRT is in
        /// use.
        /// </summary>
        public string idCSRT { get; set; }
        public string hashCSRT { get; set; }
    }
}
