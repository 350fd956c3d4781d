/*
 * Holds access-token fields as strings and works out when the token expires. The data_token
 * timestamp is set lazily on first read, so Expiration counts from the first time data_token or
 * Expiration is called, not from when the object was built. Static helpers parse date text with an
 * en-US fallback and Base64-encode UTF-8 text.
 */
using System;
using System.Text;

using Newtonsoft.Json;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    [FenteDex.Framework.InfraStandard.Commons.Attributes.Wallet(enum_DW_Services.pix, verb = FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_Verbs.POST)]
    public class Credenciais
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
        public string refresh_token { get; set; }

        public string scope { get; set; }
        public string active { get; set; }

        // Esta TAG não é retornada pelo serviço, e é usada para calcular a expiração do token
        public DateTime data_token
        {
            get
            {
                // The first read stamps the local time, and every later read returns that same
                // value.
                if (!_data_token.HasValue)
                {
                    _data_token = new DateTime?(DateTime.Now);
                }

                return _data_token.Value;
            }
        }
        private DateTime? _data_token;


        public static DateTime GetDateTimeMoreCultures(String strDateTime)
        {
            try
            {
                // Uses the current culture first; for example, "12/31/2024" fails under a
                // day-first culture and is then retried as en-US.
                return System.Convert.ToDateTime(strDateTime);
            }
            catch (System.FormatException)
            {
                try
                {
                    return DateTime.Parse(strDateTime, new System.Globalization.CultureInfo("en-US", true));
                }
                catch { }
                // Reached only when both parses fail, because the empty catch swallows the en-US
                // error.
                throw new InvalidOperationException("Formatação do servidor da WEBAPI encontra-se com o formato de DATA/HORA fora do padrão Brasileiro.");
            }
        }
        /// <summary>
        /// Encodes by Base64 a given plain text string
        /// </summary>
        /// <param name="plainText">String to be encoded</param>
        /// <returns>Encoded string</returns>
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public DateTime Expiration()
        {
            // A null or empty expires_in counts as zero seconds, so expiration equals data_token;
            // "3600" adds one hour. Non-numeric text makes int.Parse throw.
            return this.data_token.AddSeconds(int.Parse(string.IsNullOrEmpty(this.expires_in) ? "0" : this.expires_in));
        }
    }
}
