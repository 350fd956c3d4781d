/*
 * Printer connection kinds with Display names, grouped by value range as the inline comments mark.
 * Each identifier's three-digit prefix equals its value, as in _010_NewLandN910 = 10.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_PrintTiposComunicacao
    {
        /// <summary>
        /// Nenhuma is zero, the default value for a field that is never set.
        /// </summary>
        [Display(Name = "Nenhuma")]
        _000_Nenhuma = 0,

        // POS UTILIZA IMPRESSORA EXTERNA - [001 ~ 003]
        [Display(Name = "Bluetooth")]
        _001_Bluetooth = 1,

        [Display(Name = "Usb")]
        _002_Usb = 2,

        [Display(Name = "PrintClient")]
        _003_PrintClient = 3,

        // POS UTILIZA IMPRESSORA INTERNA - [004 ~ 099]
        [Display(Name = "Gertec - A112 (Totem)")]
        _004_GertecTotemA112 = 4,

        [Display(Name = "Gertec - Gpos700")]
        _005_GertecGpos700 = 5,

        [Display(Name = "Positivo - L400")]
        _006_PositivoL400 = 6,

        [Display(Name = "Clover")]
        _007_Clover = 7,

        [Display(Name = "Ingenico - A8")]
        _008_IngenicoA8 = 8,

        [Display(Name = "Ingenico - Dx8000")]
        _009_IngenicoDx8000 = 9,

        [Display(Name = "NewLand - N910")]
        _010_NewLandN910 = 10,

        [Display(Name = "Sunmi - P2")]
        _011_SunmiP2 = 11,

        /// <summary>
        /// Model variants get their own values, such as Gpos700 at 5 and Gpos700X at 12, so
        /// variants are separate members rather than aliases.
        /// </summary>
        [Display(Name = "Gertec - Gpos700X")]
        _012_GertecGpos700X = 12,

        [Display(Name = "Gertec - Gpos720")]
        _013_GertecGpos720 = 13,

        [Display(Name = "Pax - A910")]
        _014_PaxA910 = 14,

        [Display(Name = "Pax - A050")]
        _015_PaxA050 = 15,

        [Display(Name = "Pax - A930")]
        _016_PaxA930 = 16,

        /// <summary>
        /// _017_PaxSK080 displays as Pax - SK80; text shown to users comes from the Display name,
        /// not from the identifier.
        /// </summary>
        [Display(Name = "Pax - SK80")]
        _017_PaxSK080 = 17,

        [Display(Name = "Ingenico - Dx4000")]
        _018_IngenicoDx4000 = 18,

        [Display(Name = "Ingenico - Ex4000")]
        _019_IngenicoEx4000 = 19,

        [Display(Name = "Ingenico - Ex6000")]
        _020_IngenicoEx6000 = 20,

        [Display(Name = "Gertec - Gpos760")]
        _021_GertecGpos760 = 21,

        [Display(Name = "Gertec - Gpos780")]
        _022_GertecGpos780 = 22,

        [Display(Name = "Sunmi - P2A11")]
        _023_SunmiP2A11 = 23,

        [Display(Name = "TecToy - T4")]
        _024_TecToyT4 = 24,

        [Display(Name = "TecToy - T8")]
        _025_TecToyT8 = 25,

        [Display(Name = "TecToy - T19")]
        _026_TecToyT19 = 26,

        /// <summary>
        /// Internal-printer values end at 27, and 28 to 100 are not assigned, so casting any of
        /// them yields an unnamed value.
        /// </summary>
        [Display(Name = "Verifone - X990")]
        _027_VerifoneX990 = 27,

        // POS IMPLEMENTADO NO ADQUIRENTE - [100 ~ 127]
        [Display(Name = "Printer GetNet (Todas)")]
        _101_GetNetPrinters = 101,

        /// <summary>
        /// The acquirer group starts at 101, which leaves 100 unassigned even though the group
        /// comment's range begins there; 102 to 105 follow in order.
        /// </summary>
        [Display(Name = "Printer SafraPay (Todas)")]
        _102_SafraPayPrinters = 102,

        [Display(Name = "Printer PagBank (Todas)")]
        _103_PagBankPrinters = 103,

        [Display(Name = "Printer Cielo (Todas)")]
        _104_CieloPrinters = 104,

        [Display(Name = "Printer Stone (Todas)")]
        _105_StonePrinters = 105,

    }
}
