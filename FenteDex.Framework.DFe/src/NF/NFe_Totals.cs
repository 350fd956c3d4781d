/*
 * Numeric views of item tax groups used for invoice totals. TotalsValue turns XML text into
 * decimals, and the NFe_M and NFe_UB_* properties read their groups through it. SetFCPData goes
 * the other way and writes FCP text into an ICMS group. The read-only views are recomputed on each
 * access from the current strings.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    // Values of an item's tax groups as numbers, for the invoice totals (W02, W34); they are
    // read from the XML fields and are not serialized themselves.

    internal static class TotalsValue
    {
        /// <summary>
        /// Null, empty and unparsable text all give 0, so a missing field adds nothing to a sum.
        /// NumberStyles.Number accepts a sign, surrounding blanks and ',' as thousands separator,
        /// for example "1,234.50" gives 1234.50.
        /// </summary>
        internal static decimal D(string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;

        /// <summary>
        /// Only null or empty gives null; non-empty text that fails to parse still gives 0 through
        /// D.
        /// </summary>
        internal static decimal? N(string value) => string.IsNullOrEmpty(value) ? (decimal?)null : D(value);
    }

    public partial class NFe_M
    {
        /// <summary>
        /// Null when the item has no ICMS group; every ICMS property below then reads 0.
        /// </summary>
        private ICMS_Base Icms => ICMS?.GetICMSData();
        [XmlIgnore] public decimal vBC => TotalsValue.D(Icms?.vBC);
        [XmlIgnore] public decimal vICMS => TotalsValue.D(Icms?.vICMS);
        [XmlIgnore] public decimal vBCST => TotalsValue.D(Icms?.vBCST);
        /// <summary>
        /// Maps the group's vICMSST to the vST name used in ICMSTot.
        /// </summary>
        [XmlIgnore] public decimal vST => TotalsValue.D(Icms?.vICMSST);
        [XmlIgnore] public decimal vFCP => TotalsValue.D(Icms?.vFCP);
        [XmlIgnore] public decimal vFCPST => TotalsValue.D(Icms?.vFCPST);
        [XmlIgnore] public decimal vFCPSTRet => TotalsValue.D(Icms?.vFCPSTRet);
        [XmlIgnore] public decimal qBCMono => TotalsValue.D(Icms?.qBCMono);
        [XmlIgnore] public decimal vICMSMono => TotalsValue.D(Icms?.vICMSMono);
        [XmlIgnore] public decimal qBCMonoReten => TotalsValue.D(Icms?.qBCMonoReten);
        [XmlIgnore] public decimal vICMSMonoReten => TotalsValue.D(Icms?.vICMSMonoReten);
        [XmlIgnore] public decimal qBCMonoRet => TotalsValue.D(Icms?.qBCMonoRet);
        [XmlIgnore] public decimal vICMSMonoRet => TotalsValue.D(Icms?.vICMSMonoRet);
        [XmlIgnore] public decimal vFCPUFDest => TotalsValue.D(ICMSUFDest?.vFCPUFDest);
        [XmlIgnore] public decimal vICMSUFDest => TotalsValue.D(ICMSUFDest?.vICMSUFDest);
        [XmlIgnore] public decimal vICMSUFRemet => TotalsValue.D(ICMSUFDest?.vICMSUFRemet);
        [XmlIgnore] public decimal vPIS => TotalsValue.D(PIS?.GetPISData()?.vPIS);
        [XmlIgnore] public decimal vCOFINS => TotalsValue.D(COFINS?.GetCOFINSData()?.vCOFINS);
    }

    public partial class ICMS_Base
    {
        /// <summary>FCP of the state (rate in %) over the ICMS base, when the rate is positive.</summary>
        public void SetFCPData(double taxaFcp)
        {
            // A rate of zero or below, or no base, leaves all three FCP fields as they were, and
            // an unparsable vBC is taken as 0 and writes zeros. Example: vBC "1000.00" and rate 2
            // give vBCFCP "1000.00", pFCP "2.0000" and vFCP "20.00".
            if (taxaFcp <= 0 || string.IsNullOrEmpty(vBC)) return;
            var bc = TotalsValue.D(vBC);
            vBCFCP = bc.ToString("0.00", CultureInfo.InvariantCulture);
            pFCP = ((decimal)taxaFcp).ToString("0.0000", CultureInfo.InvariantCulture);
            vFCP = (bc * (decimal)taxaFcp / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }

    public partial class NFe_UB_01
    {
        [XmlIgnore] public decimal? vIS => TotalsValue.N(Valor);
    }

    public partial class NFe_UB_12
    {
        /// <summary>Single-phase IBS/CBS (gIBSCBSMono) as numbers.</summary>
        [XmlIgnore] public Monofasica IBSCBSMonofasica => IBS_CBS_Mono == null ? null : new Monofasica(IBS_CBS_Mono);

        /// <summary>
        /// Built anew on each read of IBSCBSMonofasica, so it mirrors the strings at that moment;
        /// the internal constructor limits creation to this assembly.
        /// </summary>
        public class Monofasica
        {
            internal Monofasica(NFe_UB_84 mono)
            {
                // Null when MonoPadrao or its base is missing.
                Qbc = TotalsValue.N(mono.MonoPadrao?.BaseCalculo);
                ValorIbsMonoEfetivoAReter = TotalsValue.N(mono.TotalIBS);
                ValorCbsMonoEfetivoAReter = TotalsValue.N(mono.TotalCBS);
            }
            public decimal? Qbc { get; }
            public decimal? ValorIbsMonoEfetivoAReter { get; }
            public decimal? ValorCbsMonoEfetivoAReter { get; }
        }
    }

    public partial class NFe_UB_15
    {
        [XmlIgnore] public decimal? CBS_BaseCalculo => TotalsValue.N(BaseCalculo);
        /// <summary>
        /// Null when the CBS subgroup is absent, so callers can tell an absent group from a zero
        /// value.
        /// </summary>
        [XmlIgnore] public decimal? CBS_Valor => TotalsValue.N(CBS?.Valor);
        [XmlIgnore] public decimal? IBS_Uf_Valor => TotalsValue.N(IBS_Uf?.Valor);
        [XmlIgnore] public decimal? IBS_Mun_Valor => TotalsValue.N(IBS_Mun?.Valor);
        [XmlIgnore] public decimal? CBS_CreditoPresumidoCondSus => TotalsValue.N(CBS_CreditoPresumido?.ValorCondSus);
        [XmlIgnore] public decimal? IBS_CreditoPresumidoCondSus => TotalsValue.N(IBS_CreditoPresumido?.ValorCondSus);
    }

    public partial class NFe_UB_73_78
    {
        /// <summary>The presumed credit (vCredPres) of the group, so the groups of the items add up.</summary>
        public static implicit operator decimal?(NFe_UB_73_78 group) => group == null ? (decimal?)null : TotalsValue.N(group.Valor);
    }
}
