namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// Tax reference group identifiers; values follow declaration order from zero, so inserting a
    /// member renumbers the ones after it.
    /// </summary>
    public enum enumGpRefTrib
    {
        gIbsCbs,
        gIbsCbsMono,
        gRed,
        gDif ,
        gTransCred,
        gCredPresIbsZfm,
        gAjusteCompet,
        gRedutorBc,
        NaoSeAplica,
        // Name the DFe service uses for the regular IBS/CBS group.
        NormalCBSIBS = gIbsCbs,
     }
}
