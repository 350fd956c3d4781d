namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// TaxaAD is 0 and therefore the value of an unset field.
    /// </summary>
    public enum enum_BeltaDex_TiposDescontos
    {
        TaxaAD = 0,
        ValorUnitario = 1,
        ValorAD = 2,
        ValorCadastro = 3,
    }
}
