using System.Text;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// BR Code: the EMV merchant-presented QR payload of the Pix arrangement. Each field is
    /// ID (2 digits) + length (2 digits) + value; field 63 closes it with the CRC16 of the whole
    /// text up to and including "6304".
    /// </summary>
    public static class BrCode
    {
        /// <summary>
        /// Payload of a dynamic Pix QR (point of initiation 12, single use): the arrangement GUI
        /// with the charge location in the merchant account node (26), then MCC, currency,
        /// country, merchant name and city, and the txid in the additional data node (62).
        /// </summary>
        public static string Qr_DinamicoPix(string gui, string location, string merchantCategoryCode, int currencyCode, string countryCode, string merchantName, string merchantCity, string txid)
        {
            var payload = new StringBuilder()
                .Append(Field(0, "01"))
                .Append(Field(1, "12"))
                .Append(Field(26, Field(0, gui) + Field(25, location)))
                .Append(Field(52, merchantCategoryCode))
                .Append(Field(53, currencyCode.ToString("000")))
                .Append(Field(58, countryCode))
                .Append(Field(59, merchantName))
                .Append(Field(60, merchantCity))
                .Append(Field(62, Field(5, txid)))
                .Append("6304")
                .ToString();

            return payload + Crc16(payload);
        }

        private static string Field(int id, string value)
        {
            return $"{id:00}{value.Length:00}{value}";
        }

        /// <summary>
        /// CRC-16/CCITT-FALSE (polynomial 0x1021, start 0xFFFF) as 4 upper-case hex digits.
        /// </summary>
        public static string Crc16(string text)
        {
            ushort crc = 0xFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc.ToString("X4");
        }
    }
}
