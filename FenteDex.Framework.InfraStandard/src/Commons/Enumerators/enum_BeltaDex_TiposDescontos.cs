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

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        DescontoBonificacao = 4,
        DescontoNoItem = 5,
        PromocaoPostoFidelidade = 6,
    }
}
