/*
 * Display devices, each with a Display name; there are only two, zero for none and one Gertec
 * totem.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_Display
    {
        [Display(Name = "Nenhuma")]
        _000_Nenhuma = 0,

        [Display(Name = "Gertec - A112 (Totem)")]
        _001_GertecTotemA112 = 1,
    }
}
