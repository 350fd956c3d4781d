/*
 * Loyalty programs, each with a Display name equal to the member name; Nenhum is zero, the
 * default, and values run from 0 to 4.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_ProgramaFidelidade
    {
        [Display(Name = "Nenhum")]
        Nenhum = 0,

        [Display(Name = "PostoAki")]
        PostoAki = 1,

        [Display(Name = "Abastece99")]
        Abastece99 = 2,

        [Display(Name = "Petronas")]
        Petronas = 3,

        [Display(Name = "ClubGas")]
        ClubGas = 4
    }
}
