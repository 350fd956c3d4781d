using System;

namespace FenteDex.Framework.Infra.Extensions
{
    public static class Datetime
    {
        /// <summary>
        /// Time from start to end in the given unit, negative when end comes first. Years and
        /// months count calendar changes; the other units are fractional.
        /// </summary>
        public static double DateDiff(DateTime start, DateInterval interval, DateTime end)
        {
            switch (interval)
            {
                case DateInterval.Ano: return end.Year - start.Year;
                case DateInterval.Mês: return (end.Year - start.Year) * 12 + end.Month - start.Month;
                case DateInterval.Dia: return (end - start).TotalDays;
                case DateInterval.Hora: return (end - start).TotalHours;
                case DateInterval.Minuto: return (end - start).TotalMinutes;
                default: return (end - start).TotalSeconds;
            }
        }
    }
}
