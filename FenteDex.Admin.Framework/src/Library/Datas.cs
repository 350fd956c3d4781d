namespace FenteDex.Admin.Framework.Library
{
    using System;
    using System.Linq;
    using FenteDex.Admin.ContextModel.TechAdmin;

    public static class Datas
    {
        public static DateTime GetLastDayOfMonth(this DateTime date)
        {
            // DaysInMonth handles leap years, for example February 2024 gives the 29th. The time
            // of day is dropped.
            var dia = DateTime.DaysInMonth(date.Year, date.Month);
            var data = new DateTime(date.Year, date.Month, dia);
            return data;
        }

        /// <summary>
        ///     Convert Data to Sql Date Format.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ToSqlDateFormat(DateTime data)
        {
            // The month and day have no zero padding, for example 2024/3/5.
            var anosSql = data.Year + "/" + data.Month + "/" + data.Day;

            return anosSql;
        }

        /// <summary>
        ///     Retorna o primeiro dia da semana anterior
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime StartDayOfLastWeek(this DateTime date)
        {
            // The offset uses the weekday of date. Sunday is day 0.
            return date.AddDays(0 - (int)date.DayOfWeek - 7);
        }

        /// <summary>
        ///     Retorna o ultimo dia da semana anterior
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime EndDayOfLastWeek(this DateTime date)
        {
            return date.AddDays(6 - (int)date.DayOfWeek - 7);
        }

        /// <summary>
        ///     Método para ajuste de data por dia util.
        /// </summary>
        /// <param name="date"></param>
        /// <returns> Retorna Data ajustada </returns>
        public static DateTime WorkingDays(this DateTime date)
        {
            // Only the day and month of a holiday are compared, so every holiday repeats each
            // year. The method calls itself until the date is neither a holiday nor a weekend,
            // opening one DB context on each pass.
            var hasChanges = false;

            using (var context = new DBModel_TechAdmin())
            {
                if (context.C037_Feriados.AsNoTracking().Any(a => a.C037_Data.Day == date.Day && a.C037_Data.Month == date.Month))
                {
                    date = date.AddDays(1);
                    hasChanges = true;
                }

                if (date.DayOfWeek == DayOfWeek.Saturday)
                {
                    date = date.AddDays(2);
                    hasChanges = true;
                }
                else if (date.DayOfWeek == DayOfWeek.Sunday)
                {
                    date = date.AddDays(1);
                    hasChanges = true;
                }

                if (hasChanges)
                {
                    date = date.WorkingDays();
                }

                return date;
            }
        }
    }
}
