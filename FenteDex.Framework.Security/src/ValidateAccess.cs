/*
 * Gates entry behind a modal validation dialog, which is skipped when a debugger is attached. Also
 * provides two password checks whose expected values are computed from the current local clock.
 */
using System;
using System.Linq;
using System.Windows;
using FenteDex.Framework.Security.Controls;

namespace FenteDex.Framework.Security {
    public static class ValidateAccess {
        #region enumeradores

        public enum FormType {
            WinForm,
            Wpf
        }
        #endregion
        #region métodos de validação

        public static bool ValidateTechniquePass(string value) {
            // The expected value is the year minus the day, month and hour, so it changes as the
            // clock moves.
            return Convert.ToString(DateTime.Now.Year - DateTime.Now.Day - DateTime.Now.Month - DateTime.Now.Hour).Equals(value);
        }

        public static bool ValidateAccessPass(string value) {
            var sDate = DateTime.Now.ToString("ddMMyy");
            // Sums the six digits of ddMMyy. The sum is at most 38, so the "00" format always
            // gives two digits and the expected password is 12 characters long.
            var iDate = sDate.Select((t, i) => int.Parse(sDate.Substring(i, 1))).Sum();

            return (DateTime.Now.ToString("HH") + iDate.ToString("00") + DateTime.Now.ToString("ddMMyy") + DateTime.Now.ToString("mm")).Equals(value);
        }

        #endregion
        #region métodos estáticos públicos

        public static bool TryAccess(FormType formtype) {
            if (System.Diagnostics.Debugger.IsAttached)
                return true;

            switch (formtype) {
                case FormType.WinForm: {
                    using (var f = new formValidateAccess()) {
                        return f.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                    }
                }

                case FormType.Wpf: {
                    var w = new windowValidateAccess();
                    var r = w.ShowDialog();
                    return r != null && r.Value;
                }
            }

            // Reached by any FormType value outside the two cases, such as an out-of-range integer
            // cast to the enum.
            throw new InvalidCastException("Tipo de validação desconhecido!");
        }
        #endregion
    }
}
