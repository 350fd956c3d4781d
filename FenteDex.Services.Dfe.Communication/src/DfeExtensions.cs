using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>Helpers of the DFe service over strings, documents and XML models.</summary>
    public static class DfeExtensions
    {
        public static string DoSerializer(this object value, string ns) => XmlHandler.DoSerializer(value, ns);

        public static XNamespace GetNamespaceX(this Documento doc) => NamespacesDFe.GetNamespaceX(doc);

        public static XName GetXName(this Documento doc, string name) => name.GetXName(doc);

        /// <summary>A value of the XML layouts ("1234.56", invariant) as decimal; empty is zero.</summary>
        public static decimal ToDecimalDFe(this string value) =>
            string.IsNullOrWhiteSpace(value) ? 0m : decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);

        /// <summary>The text before the first non-breaking space (card codes come padded with them).</summary>
        public static string GetFirstValueBeforeNBSP(this string value) => value.Split('\u00A0')[0].Trim();

        /// <summary>Text for the XML: single spaces, no leading or trailing blanks.</summary>
        public static string FormatText(this string value) => Regex.Replace(value.Trim(), @"\s+", " ");

        /// <summary>Brazilian plate, old (ABC1234) or Mercosul (ABC1D23).</summary>
        public static bool IsPlacaVeiculo(this string value) =>
            Regex.IsMatch(value.Trim().ToUpperInvariant(), "^[A-Z]{3}[0-9][A-Z0-9][0-9]{2}$");
    }
}
