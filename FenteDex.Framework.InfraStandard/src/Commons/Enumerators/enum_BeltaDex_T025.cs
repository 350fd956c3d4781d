/*
 * Three kinds with codes 0 to 2. The default value is GerarRemessa.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_T025
    {
        GerarRemessa = 0,

        Pdf = 1,

        LeituraRetorno = 2,
    }
}
