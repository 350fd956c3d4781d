/*
 * Three ordinals from 1 to 3; zero, the default value, has no name.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_Sat_Versao
    {
        _006 = 1,
        _007 = 2,
        _008 = 3,
    }
}
