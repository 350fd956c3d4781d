/*
 * Six states with codes 0 to 5. A field never set defaults to EmEspera, value 0.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_T008_WaitDfe
    {
        EmEspera = 0,
        EncontrouErro = 1,
        Autorizada = 2,
        ContingenciaOff = 3,
        RemovidoOperacao = 4,
        DirecionadoPrintClient = 5,
    }
}
