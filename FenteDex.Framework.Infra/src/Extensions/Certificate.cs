/*
 * Certificate helpers: the expiry date is re-parsed from its string form under the current
 * culture, and a certificate is labelled "A3" when its subject name contains that text, otherwise
 * "A1".
 */
using System.Security.Cryptography.X509Certificates;

namespace FenteDex.Framework.Infra.Extensions
{
  public static class Certificate
  {
    public static System.DateTime GetExpirationDate(this X509Certificate2 value)
    {
      return System.DateTime.Parse(value.GetExpirationDateString());
    }

    public static string GetCertType(this X509Certificate2 value)
    {
      return value.SubjectName.Name.Contains("A3") ? "A3" : "A1";
    }
  }
}
