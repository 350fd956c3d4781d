/*
 * Hour, Minute and Second are aliases of Hora, Minuto and Segundo, so each pair shares one numeric
 * value.
 */
namespace FenteDex.Framework.Infra.Extensions
{
    #region " Using's "


    #endregion

    #region " Enums "

    public enum DateInterval
    {
        Ano,
        Dia,
        Hora,
        Minuto,
        /// <summary>
        /// Mês has no English alias, unlike the time units below it.
        /// </summary>
        Mês,
        Segundo,
        Hour = Hora,
        Minute = Minuto,
        Second = Segundo
    }
    #endregion
}
