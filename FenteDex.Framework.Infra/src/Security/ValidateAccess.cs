/*
 * Checks typed passwords against values derived from the current local clock, and gates access
 * behind a dialog unless a debugger is attached.
 */
using System;
using System.Linq;

namespace FenteDex.Framework.Infra.Security
{
    public static class ValidateAccess
    {
        /// <summary>
        /// The expected value is Year − Day − Month − Hour as text. With day 5, month 3 and hour 14
        /// it is the year minus 22.
        /// </summary>
        public static bool ValidateTechniquePass(string value) => Convert.ToString((DateTime.Now.Year - DateTime.Now.Day - DateTime.Now.Month - DateTime.Now.Hour)).Equals(value);

        public static bool ValidateAccessPass(string value)
        {
            string sDate = DateTime.Now.ToString("ddMMyy");
            // The expected text is the hour (HH), then the two-digit sum of the ddMMyy digits,
            // then ddMMyy itself, then the minute (mm).
            return (DateTime.Now.ToString("HH") + sDate.Select((t, i) => int.Parse(sDate.Substring(i, 1))).Sum().ToString("00") + DateTime.Now.ToString("ddMMyy") + DateTime.Now.ToString("mm")).Equals(value);
        }

        public static bool TryAccess()
        {
            if (System.Diagnostics.Debugger.IsAttached)
                return true;

            var retorno = new Controls.windowValidateAccess().ShowDialog();
            return (Convert.ToBoolean(retorno));
        }
    }
}
