/*
 * Document kind, with None as 0, the default of an unset field.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_CPFCNPJ
    {
        None = 0,

        CPF = 1,

        CNPJ = 2
    }
}
