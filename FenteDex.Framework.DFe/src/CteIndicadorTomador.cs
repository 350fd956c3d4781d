/*
 * Payer indicator codes 0 to 3; Nenhum is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum CteIndicadorTomador
    {
        Nenhum = 0,
        ContribuinteIcms_CTe = 1,
        ContribuinteIcms_NFe = 2,
        NaoContribuinte = 3,
    }
}
