/*
 * Formats double, decimal and float values with a fixed number of places, and cuts decimals toward
 * zero. Every Format... method goes through doubles.Format, which accepts any IFormattable. The
 * double Truncate converts to decimal and reuses decimals.Truncate, so both types cut the same
 * way.
 */
using System.Globalization;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    /// <summary>
    /// Numbers as the fiscal XML and the bank APIs want them: no thousands separator and "." as
    /// decimal separator, whatever the machine's culture (1234.5 with 2 places gives "1234.50").
    /// </summary>
    public static class doubles
    {
        internal static string Format(System.IFormattable value, int casasdecimais)
        {
            // Each decimal place gets one required zero, so 3 places gives "0.000". Extra digits
            // are rounded, not cut, and zero or negative places give "0", a whole number.
            var fmt = casasdecimais > 0 ? "0." + new string('0', casasdecimais) : "0";
            return value.ToString(fmt, CultureInfo.InvariantCulture);
        }

        public static string FormatValue(this double value, int casasdecimais = 2) => Format(value, casasdecimais);

        public static string FormatQtd(this double value) => Format(value, 4);

        public static string FormatUnitValue(this double value) => Format(value, 10);

        public static string FormatEncerrante(this double value) => Format(value, 3);

        /// <summary>
        /// Cuts toward zero without rounding: 2.679 with 2 places gives 2.67.
        /// </summary>
        public static double Truncate(this double value, int casasDecimais)
        {
            // The cast throws OverflowException for NaN, infinities or values beyond decimal's
            // range.
            return (double)decimals.Truncate((decimal)value, casasDecimais);
        }
    }

    public static class decimals
    {
        public static string FormatValue(this decimal value, int casasdecimais = 2) => doubles.Format(value, casasdecimais);

        /// <summary>
        /// A null value is formatted as zero.
        /// </summary>
        public static string FormatValue(this decimal? value, int casasdecimais = 2) => doubles.Format(value ?? 0m, casasdecimais);

        public static string FormatQtd(this decimal value) => doubles.Format(value, 4);

        public static string FormatUnitValue(this decimal value) => doubles.Format(value, 10);

        public static string FormatEncerrante(this decimal value) => doubles.Format(value, 3);

        public static decimal Truncate(this decimal value, int casasDecimais)
        {
            var factor = (decimal)System.Math.Pow(10, casasDecimais);
            // Scaling moves the kept places to the left of the point: -2.679 with 2 places becomes
            // -267.9, is truncated to -267, and is divided back to -2.67. A negative place count
            // makes the factor less than 1, so the value is cut to tens or hundreds.
            return decimal.Truncate(value * factor) / factor;
        }
    }

    public static class floats
    {
        public static string FormatValue(this float value, int casasdecimais = 2) => doubles.Format(value, casasdecimais);

        public static string FormatEncerrante(this float value) => doubles.Format(value, 3);

        public static string FormatUnitValue(this float value) => doubles.Format(value, 10);
    }
}
