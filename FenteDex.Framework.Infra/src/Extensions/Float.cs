/*
 * Formats float, decimal and double values as strings for output, with the same patterns repeated
 * per type, and truncates float and decimal to a number of decimal places. The format strings use
 * .NET custom-format symbols, so the separators actually printed come from the current culture
 * before the text replacements run.
 */
namespace FenteDex.Framework.Infra.Extensions
{
  public static class Float
  {
    public static string FormatValue(this float value, int casasdecimais = 2)
    {
      var fmt_zeros = new string('0', casasdecimais);
      // Under a culture with '.' grouping and ',' decimals, 1234.5 formats as "1.234,50", loses
      // its dots to "1234,50" and ends as "1234.50"; under the invariant culture the same steps
      // turn "1,234.50" into "1.23450".
      return value.ToString($"#,##0.{fmt_zeros}")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatValuePAF(this float value)
    {
      // Only the grouping dots are removed, so the decimal comma stays: "1234,50" under a
      // comma-decimal culture.
      return value.ToString("#,##0.00")
        .Replace(".", "");
    }

    public static int NumberDecimalPlaces(this float dec)
    {
      var fmt = dec.ToString("#,##0.000");
      return fmt.Length - (fmt.IndexOf(",") + 1);
    }

    public static decimal Truncate(this float value, int casasDecimais)
    {
      // Scales up, drops the fraction with the int cast and scales back: 2.679 to 2 places is
      // 267.9, then 267, then 2.67; negatives move toward zero.
      int divideFactor = (int)System.Math.Pow(10, casasDecimais);
      return ((int)(value * divideFactor)) / (decimal)divideFactor;
    }

    public static string FormatEncerrante(this float value)
    {
      return value.ToString("#,##0.000")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatUnitValue(this float value)
    {
      return value.ToString("#,##0.0000000000")
        .Replace(".", "")
        .Replace(",", ".");
    }
  }

  public static class Decimal
  {
    public static string FormatValue(this decimal value, int casasdecimais = 2)
    {
      var fmt_zeros = new string('0', casasdecimais);
      return value.ToString($"#,##0.{fmt_zeros}")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatValuePAF(this decimal value)
    {
      return value.ToString("#,##0.00")
        .Replace(".", "");
    }

    public static int NumberDecimalPlaces(this decimal dec)
    {
      var fmt = dec.ToString("#,##0.000");
      return fmt.Length - (fmt.IndexOf(",") + 1);
    }

    public static decimal Truncate(this decimal value, int casasDecimais)
    {
      int divideFactor = (int)System.Math.Pow(10, casasDecimais);
      // The decimal-to-int cast throws OverflowException once value times 10^casasDecimais leaves
      // the int range.
      return ((int)(value * divideFactor)) / (decimal)divideFactor;
    }

    public static string FormatEncerrante(this decimal value)
    {
      return value.ToString("#,##0.000")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatUnitValue(this decimal value)
    {
      return value.ToString("#,##0.0000000000")
        .Replace(".", "")
        .Replace(",", ".");
    }
  }

  public static class Double
  {
    public static string FormatValue(this double value, int casasdecimais = 2)
    {
      var fmt_zeros = new string('0', casasdecimais);
      return value.ToString($"#,##0.{fmt_zeros}")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatValuePAF(this double value)
    {
      return value.ToString("#,##0.00")
        .Replace(".", "");
    }

    public static string FormatQtd(this double value)
    {
      // Fixed four decimals: 2.5 gives "2.5000" under a comma-decimal culture.
      return value.ToString("#,##0.0000")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatUnitValue(this double value)
    {
      return value.ToString("#,##0.0000000000")
        .Replace(".", "")
        .Replace(",", ".");
    }

    public static string FormatEncerrante(this double value)
    {
      return value.ToString("#,##0.000")
        .Replace(".", "")
        .Replace(",", ".");
    }
  }
}
