/*
 * Lists TEF providers, each with an Enums display label; the three after Nenhum also have a logo
 * resource path. Value 4 is not assigned, and StoneConnect, at 5, has no logo path.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Tef
    {
        [Enums(display = "Nenhum")]
        nenhum = 0,

        [Enums(display = "Fiserv", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Tef.SoftwareExpress.png")]
        fiserv = 1,

        [Enums(display = "PayGo", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Tef..png")]
        paygo = 2,

        [Enums(display = "MultiplusCard", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Tef..png")]
        multipluscard = 3,

        // Names used by the callers, as new values after the existing ones.
        [Enums(display = "StoneConnect")]
        StoneConnect = 5,
    }
}
