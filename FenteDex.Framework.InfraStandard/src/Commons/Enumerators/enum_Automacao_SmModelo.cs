/*
 * Automation controller models, each with a Description text to show in place of the member name.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModelo {
        #region SUPER MANAGER NORMAIS

        [Description("COMPANY - CBC")]
        CBC,
        [Description("COMPANY - CBC (IDENTIFID)")]
        CBC_IdentFID,
        [Description("GILBARCO")]
        GILBARCO,
        [Description("IONICS")]
        IONICS,
        [Description("VWTECH")]
        VWTECH,
        /// <summary>
        /// Implicit numbering gives CBC 0 through VWTECH 4, and CESNA is set to 4 as well, so the
        /// two share a value. No member has 5, and HORUSTECH restarts at 6, so the members after it
        /// run from 7 to 11.
        /// </summary>
        [Description("CESNA")]
        CESNA = 4,
        [Description("COMPANY - HORUSTECH")]
        HORUSTECH = 6,
        [Description("COMPANY - HORUSTECH (IDENTIFID)")]
        HORUSTECH_IdentFID,
        [Description("WAYNE - FUSION")]
        FUSION,
        [Description("WAYNE - FUSION (IDENTIFID)")]
        FUSION_IdentiFID,
        [Description("LV - HIRO")]
        HIRO,
        [Description("LV - HIRO (IDENTIFID)")]
        HIRO_IdentFID,
        #endregion

    }
}
