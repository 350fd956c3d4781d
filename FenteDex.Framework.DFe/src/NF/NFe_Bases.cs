/*
 * Plain string holders for the per-item tax groups: ICMS_Base carries the union of the fields of
 * the ICMS variants, and PIS_Base and COFINS_Base do the same for theirs. An empty interface tags
 * event detail types. Values stay as text while they go into the XML. The decimal properties of
 * NFe_M read them back through TotalsValue, and SetFCPData in the other part of ICMS_Base fills
 * the FCP fields from vBC.
 */
namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Fields of every ICMS variant (group N of the NF-e layout); each variant writes only the
    /// fields that are set, in layout order.
    /// </summary>
    public partial class ICMS_Base
    {
        public string orig { get; set; }
        /// <summary>
        /// CST is the code for issuers under the normal regime and CSOSN the Simples Nacional one;
        /// a given variant uses one of the two.
        /// </summary>
        public string CST { get; set; }
        public string CSOSN { get; set; }
        public string modBC { get; set; }
        /// <summary>
        /// Kept as text with '.' as decimal point, because TotalsValue.D reads it with the
        /// invariant culture, where a comma counts as a thousands separator and not as a decimal
        /// point.
        /// </summary>
        public string vBC { get; set; }
        public string pRedBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        /// <summary>
        /// vBCFCP, pFCP and vFCP are filled by SetFCPData when a positive FCP rate and vBC are
        /// present.
        /// </summary>
        public string vBCFCP { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
        public string modBCST { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        /// <summary>
        /// Read by NFe_M.vST, which exposes it under the name of the ICMSTot total.
        /// </summary>
        public string vICMSST { get; set; }
        public string vBCFCPST { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
        public string vBCSTRet { get; set; }
        public string pST { get; set; }
        public string vICMSSTRet { get; set; }
        public string vBCFCPSTRet { get; set; }
        public string pFCPSTRet { get; set; }
        public string vFCPSTRet { get; set; }
        public string vBCSTDest { get; set; }
        public string vICMSSTDest { get; set; }
        public string pCredSN { get; set; }
        public string vCredICMSSN { get; set; }
        public string qBCMono { get; set; }
        public string adRemICMS { get; set; }
        public string vICMSMono { get; set; }
        public string qBCMonoReten { get; set; }
        public string adRemICMSReten { get; set; }
        public string vICMSMonoReten { get; set; }
        public string adRemICMSDif { get; set; }
        public string vICMSMonoDif { get; set; }
        public string qBCMonoRet { get; set; }
        public string adRemICMSRet { get; set; }
        public string vICMSMonoRet { get; set; }
    }

    /// <summary>Fields of every PIS variant (group Q).</summary>
    public class PIS_Base
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        /// <summary>
        /// qBCProd and vAliqProd take the place of vBC and pPIS when the tax is charged per
        /// quantity instead of as a rate.
        /// </summary>
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        /// <summary>
        /// Read as a number by NFe_M.vPIS; left null or unparsable, it counts as 0.
        /// </summary>
        public string vPIS { get; set; }
    }

    /// <summary>Fields of every COFINS variant (group S).</summary>
    public class COFINS_Base
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vCOFINS { get; set; }
    }

    /// <summary>Marks the detail types of an NF-e event (cancellation, CC-e, acknowledgement).</summary>
    public interface INFe_HP17
    {
    }
}
