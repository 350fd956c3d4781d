/*
 * Builds the ICMS tax group for one product line of an NF-e or NFC-e: it reads the item's CST,
 * amounts and rates and sets exactly one ICMS sub-object on tax.ICMS, or none when the CST has no
 * case below. Two inputs pick the variant: IsConvertSimplesNacional sends most CSTs to a flat
 * CSOSN 102 or 500 group, and a positive pCredSn swaps the normal CST group for a CSOSN group. The
 * class's CfopSn and Anp_ExcecaoIcmsSt lists also steer the choice, while anp and modelo are read
 * only by CST 61 and CST 60.
 */
using Gma.QrCodeNet.Encoding;
using System;
using System.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.Dfe.Communication;

public partial class INfe_Nfce_v400 : ServiceController, IDocumento
{
    /// <summary>
    /// Returns nothing and only writes into tax.ICMS; the conversion branch also zeroes the item's
    /// own ICMS base and value. Most cases read nullable item fields through .Value, so BC_Icms,
    /// AL_Icms, VL_Icms, BC_Icms_ST, VL_Icms_ST, VProd or QCom must have values for the CSTs that
    /// use them, or an InvalidOperationException is thrown. Only CST 61 falls back to defaults for
    /// missing quantity and rate.
    /// </summary>
    private void Produtos_Imposto_ICMS(NFe_M tax, ProductNFe item, bool IsConvertSimplesNacional, decimal pCredSn, S074_ANP_Produtos anp, string modelo)
    {

        // The four excluded CSTs are the ones the switch maps to monophase groups with
        // qBCMono-style fields, so they keep those groups even when conversion is requested. Every
        // other CST is flattened here.
        if (IsConvertSimplesNacional && !new string[] { "02", "15", "53", "61" }.Contains(item.CST_ICMS))
        {
            // The CSOSN 102 and 500 groups below carry no base or value fields, so the item's
            // amounts are zeroed to match what is reported.
            item.BC_Icms = 0; item.VL_Icms = 0;
            // CfopSn is split on ';' and compared by exact string match. With "5102;5405", a Cfop
            // of "5405" gets the 102 group, while any other CFOP, or an entry with stray spaces,
            // falls to the 500 group with all retained-ST fields set to zero.
            if (CfopSn.Split(';').Contains(item.Cfop))
                tax.ICMS.ICMSSN102 = new NFe_N10d()
                {
                    orig = item.OrigemDaCompra.ToString(),
                    CSOSN = "102"
                };
            else
                tax.ICMS.ICMSSN500 = new NFe_N10g()
                {
                    orig = item.OrigemDaCompra.ToString(),
                    CSOSN = "500",
                    pST = decimal.Parse("0").FormatValue(2),
                    vBCSTRet = decimal.Parse("0").FormatValue(2),
                    vICMSSTRet = decimal.Parse("0").FormatValue(2)
                };
        }
        else
            switch (item.CST_ICMS)
            {
                // When pCredSn is positive, the credit is VL_Icms times pCredSn/100. For example,
                // VL_Icms 18.00 with pCredSn 2.5 gives vCredICMSSN 0.45. Otherwise the plain CST
                // 00 group is filled, with modBC fixed at "3".
                case "00":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN101 = new NFe_N10c()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "101",
                            pCredSN = pCredSn.FormatValue(2),
                            vCredICMSSN = (item.VL_Icms!.Value * (pCredSn / 100)).FormatValue(2)
                        };
                    else
                        tax.ICMS.ICMS00 = new NFe_N02()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "00",
                            modBC = "3",
                            vBC = item.BC_Icms!.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms!.Value.FormatValue(2)
                        };
                    break;
                // This case never checks pCredSn, so the same monophase group is written in both
                // regimes. Quantity and value are truncated to two decimals rather than rounded,
                // so a QCom of 10.4567 is reported from 10.45.
                case "02":
                    tax.ICMS.ICMS02 = new NFe_N02a
                    {
                        orig = item.OrigemDaCompra.ToString(),
                        CST = "02",
                        qBCMono = item.QCom!.Value.Truncate(2).FormatValue(4),
                        adRemICMS = item.AL_Icms!.Value.FormatValue(2),
                        vICMSMono = item.VL_Icms!.Value.Truncate(2).FormatValue(2)
                    };
                    break;
                // In the credit regime, the ST base and value are dropped and only origin and
                // CSOSN 102 are sent. In the normal group, pICMSST reuses AL_Icms, the same rate
                // as the item's own ICMS, and modBCST is fixed at "0".
                case "10":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "102"
                        };
                    else
                        tax.ICMS.ICMS10 = new NFe_N03
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "10",
                            modBC = "3",
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            modBCST = "0",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2)
                        };
                    break;
                // The retained part repeats the same truncated QCom and AL_Icms as the own part.
                // Only the value differs: vICMSMono comes from VL_Icms and vICMSMonoReten from
                // VL_Icms_ST, both truncated to two decimals.
                case "15":
                    tax.ICMS.ICMS15 = new NFe_N03a()
                    {
                        orig = item.OrigemDaCompra.ToString(),
                        CST = "15",
                        qBCMono = item.QCom!.Value.Truncate(2).FormatValue(4),
                        adRemICMS = item.AL_Icms!.Value.FormatValue(2),
                        vICMSMono = item.VL_Icms.Value.Truncate(2).FormatValue(2),
                        qBCMonoReten = item.QCom!.Value.Truncate(2).FormatValue(4),
                        adRemICMSReten = item.AL_Icms!.Value.FormatValue(2),
                        vICMSMonoReten = item.VL_Icms_ST.Value.Truncate(2).FormatValue(2)
                    };
                    break;
                // In the credit regime, CSOSN "103" is written into the ICMSSN102 property.
                // Otherwise pRedBC is the share of VProd cut from the base: VProd 100 with BC_Icms
                // 60 gives (100 - 60) / 100 * 100 = 40.
                case "20":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "103"
                        };
                    else
                        tax.ICMS.ICMS20 = new NFe_N04()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "20",
                            modBC = "3",
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            pRedBC = (((double)item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue(2)
                        };
                    break;
                // Both variants use modBCST "4" and take the ST rate from AL_Icms. In the CSOSN
                // 201 variant, the credit is still computed from VL_Icms, not from the ST value.
                case "30":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN201 = new NFe_N10e()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "201",
                            modBCST = "4",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2),
                            pCredSN = pCredSn.FormatValue(2),
                            vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue(2)
                        };
                    else
                        tax.ICMS.ICMS30 = new NFe_N05()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "30",
                            modBCST = "4",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2)
                        };
                    break;
                // CST 40 and CST 41 fill the same ICMS40 property with the same group type and
                // differ only in the CST string. In the credit regime, both become CSOSN 102.
                case "40":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "102"
                        };
                    else
                        tax.ICMS.ICMS40 = new NFe_N06()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "40"
                        };
                    break;
                case "41":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "102"
                        };
                    else
                        tax.ICMS.ICMS40 = new NFe_N06()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "41"
                        };
                    break;
                // In the credit regime, CSOSN "300" goes into the ICMSSN102 property. Otherwise
                // CST 50 also reuses the ICMS40 property and group type.
                case "50":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "300"
                        };
                    else
                        tax.ICMS.ICMS40 = new NFe_N06()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "50"
                        };
                    break;
                // In the credit regime, this case maps to CSOSN "400" in the ICMSSN102 property.
                // Otherwise the CST 51 group carries only origin and CST.
                case "51":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN102 = new NFe_N10d()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "400"
                        };
                    else
                        tax.ICMS.ICMS51 = new NFe_N07()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "51"
                        };
                    break;
                // Unlike CSTs 02, 15 and 61, the quantity is not truncated here. The deferred rate
                // and value are always sent as zero, so the item's ICMS amounts are ignored.
                case "53":
                    tax.ICMS.ICMS53 = new NFe_N07a()
                    {
                        orig = item.OrigemDaCompra.ToString(),
                        CST = "53",
                        qBCMono = item.QCom!.Value.FormatValue(4),
                        adRemICMSDif = decimal.Parse("0").FormatValue(2),
                        vICMSMonoDif = decimal.Parse("0").FormatValue(2)
                    };
                    break;
                // The first matching branch wins, in three steps: the credit regime gets CSOSN
                // 500. Next, an IdAnp on the ANP exception list together with model "55" gets the
                // ICMSST group. Every other item gets ICMS60. All amounts are sent as zero.
                // Because Contains is checked before modelo.Equals, modelo is read only for listed
                // ANP codes.
                case "60":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN500 = new NFe_N10g()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "500",
                            pST = decimal.Parse("0").FormatValue(2),
                            vBCSTRet = decimal.Parse("0").FormatValue(2),
                            vICMSSTRet = decimal.Parse("0").FormatValue(2)
                        };
                    else if (Anp_ExcecaoIcmsSt.Contains(item.IdAnp) && modelo.Equals("55"))
                    {
                        tax.ICMS.ICMSST = new NFe_N10b()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "60",
                            vBCSTRet = decimal.Parse("0").FormatValue(2),
                            vICMSSTRet = decimal.Parse("0").FormatValue(2),
                            vBCSTDest = decimal.Parse("0").FormatValue(2),
                            vICMSSTDest = decimal.Parse("0").FormatValue(2)
                        };
                    }
                    else
                        tax.ICMS.ICMS60 = new NFe_N08()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "60",
                            pST = decimal.Parse("0").FormatValue(2),
                            vBCSTRet = decimal.Parse("0").FormatValue(2),
                            vICMSSTRet = decimal.Parse("0").FormatValue(2)
                        };
                    break;
                // The ad rem rate comes from the item's AlAdRem first, then from the anp record if
                // one was passed, then 0. A missing QCom counts as 0, so this case never throws on
                // absent values.
                case "61":
                    var adRemICMS = (double)(item.AlAdRem ?? anp?.S074_AdRemICMS ?? 0);

                    // The reported quantity is truncated, but the value uses the untruncated
                    // quantity. With adRem 1.2 and QCom 10.456, qBCMonoRet is built from 10.45,
                    // while 1.2 × 10.456 = 12.5472 is truncated to 12.54.
                    var qTrib = item.QCom ?? 0;
                    tax.ICMS.ICMS61 = new NFe_N08a()
                    {
                        orig = item.OrigemDaCompra.ToString(),
                        CST = "61",
                        qBCMonoRet = qTrib.Truncate(2).FormatValue(4),
                        adRemICMSRet = adRemICMS.FormatValue(4),
                        vICMSMonoRet = (adRemICMS * qTrib).Truncate(2).FormatValue(2)
                    };
                    break;
                // Both variants derive pRedBC with the same formula as CST 20, and both take
                // pICMSST from AL_Icms. The CSOSN 900 variant also adds the credit computed from
                // VL_Icms and pCredSn.
                case "70":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN900 = new NFe_N10h()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "900",
                            modBC = "3",
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pRedBC = (((double)item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            modBCST = "0",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2),
                            pCredSN = pCredSn.FormatValue(2),
                            vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue(2)
                        };
                    else
                        tax.ICMS.ICMS70 = new NFe_N09()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "70",
                            modBC = "3",
                            pRedBC = (((double)item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue(2),
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            modBCST = "0",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2)
                        };
                    break;
                // CST 90 mirrors CST 70 but sends no pRedBC in either variant, so the base is
                // reported as given, with no reduction computed.
                case "90":
                    if (pCredSn > 0)
                        tax.ICMS.ICMSSN900 = new NFe_N10h()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CSOSN = "900",
                            modBC = "3",
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            modBCST = "0",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2),
                            pCredSN = pCredSn.FormatValue(2),
                            vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue(2)
                        };
                    else
                        tax.ICMS.ICMS90 = new NFe_N10()
                        {
                            orig = item.OrigemDaCompra.ToString(),
                            CST = "90",
                            modBC = "3",
                            vBC = item.BC_Icms.Value.FormatValue(2),
                            pICMS = item.AL_Icms!.Value.FormatValue(2),
                            vICMS = item.VL_Icms.Value.FormatValue(2),
                            modBCST = "0",
                            vBCST = item.BC_Icms_ST.Value.FormatValue(2),
                            pICMSST = item.AL_Icms!.Value.FormatValue(2),
                            vICMSST = item.VL_Icms_ST.Value.FormatValue(2)
                        };
                    break;
            }
    }
}
