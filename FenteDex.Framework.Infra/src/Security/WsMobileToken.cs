/*
 * Builds and reads mobile access tokens. GenerateToken joins four parts and encrypts the result
 * with TripleDES through WsMobileEncryption: a reversed 14-character CNPJ, a 34-character
 * letter-encoded block of request and authorization timestamps plus expiration minutes, a
 * six-character message ID and a reversed IMEI. The Read methods decrypt and cut the same fixed
 * offsets (0, 14, 20, 48, 54) back out, reversing each piece again. The writer's field lengths and
 * order must therefore stay in step with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FenteDex.Framework.Infra.Security
{
    public static class WsMobileToken
    {
        /// <summary>
        /// This is the digit-to-letter table: digit n is written as letters[n], and IndexOf turns a
        /// letter back into its digit. Entries must stay unique, and ten are needed for digits
        /// 0..9; IndexOf returns -1 for a character not in the table.
        /// </summary>
        static ArrayList letters = new ArrayList(new string[] { "C", "Z", "q", "h", "I", "K", "x", "D", "a", "W" });
        
        #region "Treament Values"
        private static string TreatmentCnpj(string cnpj)
        {
            // Removes the mask punctuation and keeps only the first 14 characters; if fewer than
            // 14 remain, Substring throws. Example: "12.345.678/9012-34" becomes "43210987654321".
            cnpj = cnpj.Replace(".", "").Replace("-", "").Replace("/", "");
            string szOut = string.Empty;
            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            for (int i = 0; i < 14; i++)
            {
                arrString.Add(cnpj.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                szOut += item?.ToString();
            }
            return szOut;
        }
        private static string TreatmentDateExpiration(DateTime dtSolicitacao)
        {
            var arrString = new ArrayList();
            string szOut = string.Empty;

            // Both timestamps use ddMMyyyyHHmmss, 14 digits each. The second one is the generation
            // time, which is read back as the authorization time.
            var dtRequestSerial = string.Format("{0:ddMMyyyyHHmmss}", dtSolicitacao);
            var dataSerial = string.Format("{0:ddMMyyyyHHmmss}", DateTime.Now);
            int iMinutesExpiration = 1;

            string toSerial = string.Empty;
            // Interleaves the two dates field by field and appends the minutes padded to six
            // digits, for 2+2+2+2+4+4+6+6+6 = 34 digits. One minute gives "000001" at the end.
            toSerial = dtRequestSerial.Substring(0, 2) + dataSerial.Substring(0, 2)
                     + dtRequestSerial.Substring(2, 2) + dataSerial.Substring(2, 2)
                     + dtRequestSerial.Substring(4, 4) + dataSerial.Substring(4, 4)
                     + dtRequestSerial.Substring(8, 6) + dataSerial.Substring(8, 6)
                     + iMinutesExpiration.ToString().PadLeft(6, Convert.ToChar("0")); 

            for (int i = 0; i < toSerial.Length; i++)
            {
                arrString.Add(toSerial.Substring(i, 1));
            }
            // After the reversal the six minute digits come first, which is why
            // ReadExpirationSerial reads offsets 14..19 and ReadDateSerial starts at 20.
            arrString.Reverse();

            foreach (var item in arrString)
            {
                // Every character is a digit, so Convert.ToInt16 yields 0..9 and picks one letter.
                szOut += letters[Convert.ToInt16(item)]?.ToString();
            }
            return szOut;
        }
        /// <summary>
        /// Finds the description of mensagemID among the WsMobileEnum members and returns it
        /// reversed; with no match the result is empty.
        /// </summary>
        private static string TreatmentMessage(int mensagemID)
        {
            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            string szOut = string.Empty;
            List<WsMobileObject> listTbCategoriaProdutoInfo = new List<WsMobileObject>();
            string desc = string.Empty;

            foreach (var member in Extensions.EnumExtensions.ValuesToDictionary(typeof(WsMobileEnum)))
            {
                listTbCategoriaProdutoInfo.Add(new WsMobileObject { ID = member.Key, Description = member.Value });
            }

            foreach (var item in listTbCategoriaProdutoInfo)
            {
                if (item.ID.Equals(mensagemID))
                    desc = item.Description;
            }


            for (int i = 0; i < desc.Length; i++)
            {
                arrString.Add(desc.Substring(i, 1));
            }
            arrString.Reverse();

            foreach (var item in arrString)
            {
                szOut += item?.ToString();
            }
            return szOut;
        }
        /// <summary>
        /// Reverses the whole IMEI. Any length is accepted because the IMEI is the last field.
        /// </summary>
        private static string TreatmentImei(string imei)
        {
            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            string szOut = string.Empty;
            for (int i = 0; i < imei.Length; i++)
            {
                arrString.Add(imei.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                szOut += item?.ToString();
            }
            return szOut;
        }
        private static string TreatmentToken(string cnpj, string imei, DateTime dtRequest, int messageID)
        {
            var wsmcrypt = new WsMobileEncryption(CryptProviderEnum.TripleDES);

            //CNPJ Treatment = 14
            string sCnpj = TreatmentCnpj(cnpj); 
            //Date Expiration = 34
            string sDateExpiration = TreatmentDateExpiration(dtRequest);
            string sImei = TreatmentImei(imei);

            // Layout before encryption: offsets 0–13 hold the CNPJ, 14–47 the date block, 48–53
            // the message ID and 54 onward the IMEI. PadRight only pads, so the fixed reader
            // offsets hold only while the ID has at most six characters; 12 becomes "120000".
            var value = sCnpj + sDateExpiration + messageID.ToString().PadRight(6, Convert.ToChar("0")) + sImei;
            var encrypt = wsmcrypt.Encrypt(value);
            return encrypt;
        }
        #endregion

        #region "Reader Serial"
        internal static string ReadCnpjSerial(string token)
        {
            var wsmcrypt = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            string decrypt = wsmcrypt.Decrypt(token);

            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            // Reversing the first 14 characters undoes TreatmentCnpj and gives the bare digits
            // without punctuation.
            string szSerial = decrypt.Substring(0, 14);
            string cnpj = string.Empty;
            for (int i = 0; i < szSerial.Length; i++)
            {
                arrString.Add(szSerial.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                cnpj += item?.ToString();
            }
            return cnpj;
        }
        /// <summary>
        /// Takes already decrypted text, not a token. Characters 20..47, reversed, give back the
        /// first 28 digits built in TreatmentDateExpiration: the interleaved request and
        /// authorization day, month, year and time.
        /// </summary>
        internal static string ReadDateSerial(string szSerial)
        {
            string saida;
            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            string szData = szSerial.Substring(20, 28);
            string dateSerial = string.Empty;
            for (int i = 0; i < szData.Length; i++)
            {
                arrString.Add(szData.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                var indexarr = letters.IndexOf(item);
                dateSerial += Convert.ToString(indexarr);
            }

            // Takes the request fields from positions 0 (day), 4 (month), 8 (year) and 16..21
            // (time). The authorization line below takes the positions right after each: 2, 6, 12
            // and 22..27.
            string dataSolicitacao = dateSerial.Substring(0, 2) + "/" + dateSerial.Substring(4, 2) + "/"
                                     + dateSerial.Substring(8, 4) + " " + dateSerial.Substring(16, 2)
                                     + ":" + dateSerial.Substring(18, 2) + ":" + dateSerial.Substring(20, 2);

            string dataAutorizacao = dateSerial.Substring(2, 2) + "/" + dateSerial.Substring(6, 2) + "/"
                                     + dateSerial.Substring(12, 4) + " " + dateSerial.Substring(22, 2)
                                     + ":" + dateSerial.Substring(24, 2) + ":" + dateSerial.Substring(26, 2);

            dateSerial = "Solicitação: " + dataSolicitacao + " / Autorização: " + dataAutorizacao;
            saida = dateSerial;


            return saida;
        }
        internal static string ReadImeiSerial(string token)
        {
            var wsmcrypt = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            string decrypt = wsmcrypt.Decrypt(token);

            System.Collections.ArrayList arrString = new System.Collections.ArrayList();

            // Everything from offset 54 to the end is the IMEI, and the reversal restores its
            // original order.
            string szSerial = decrypt.Substring(54, (decrypt.Length - 54));
            string szImei = string.Empty;
            for (int i = 0; i < szSerial.Length; i++)
            {
                arrString.Add(szSerial.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                szImei += item?.ToString();
            }
            return szImei;
        }
        private static int ReadExpirationSerial(string token)
        {
            var wsmcrypt = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            string decrypt = wsmcrypt.Decrypt(token);

            System.Collections.ArrayList arrString = new System.Collections.ArrayList();

            string sMinutes = decrypt.Substring(14, 6);
            string szMinutes = string.Empty;
            for (int i = 0; i < sMinutes.Length; i++)
            {
                arrString.Add(sMinutes.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                var indexarr = letters.IndexOf(item);
                szMinutes += Convert.ToString(indexarr);
            }
            // Reversed back, the six letters give the padded minutes, so "000001" parses to 1. A
            // letter missing from the table adds "-1" and makes the parse throw.
            return Convert.ToInt16(szMinutes);
        }
        private static string ReadMessageSerial(string token)
        {
            var wsmcrypt = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            string decrypt = wsmcrypt.Decrypt(token);

            System.Collections.ArrayList arrString = new System.Collections.ArrayList();
            List<WsMobileObject> listTbCategoriaProdutoInfo = new List<WsMobileObject>();

            // The six characters at offset 48 are reversed, parsed as a number and replaced by the
            // matching WsMobileEnum description. With no match the reversed digits are returned
            // unchanged.
            string sMessageId = decrypt.Substring(48, 6);
            string szMessageId = string.Empty;
            for (int i = 0; i < sMessageId.Length; i++)
            {
                arrString.Add(sMessageId.Substring(i, 1));
            }
            arrString.Reverse();
            foreach (var item in arrString)
            {
                szMessageId += item?.ToString();
            }

            foreach (var member in Extensions.EnumExtensions.ValuesToDictionary(typeof(WsMobileEnum)))
            {
                listTbCategoriaProdutoInfo.Add(new WsMobileObject { ID = member.Key, Description = member.Value });
            }

            foreach (var item in listTbCategoriaProdutoInfo)
            {
                if (item.ID.Equals(Convert.ToInt16(szMessageId)))
                {
                    szMessageId = item.Description;
                    break;
                }
            }

            return szMessageId;
        }
        #endregion

        private static bool IsValidToken(string token)
        {
            try
            {
                // Any failure while decrypting, slicing or validating, including a decrypted text
                // shorter than 14 characters, gives false instead of an exception.
                return CNPJValidator.IsValid(WsMobileToken.ReadCnpjSerial(token));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike IsToken, these readers catch nothing, so any failure in decryption or slicing
        /// reaches the caller.
        /// </summary>
        public static string ReadTokenCnpj(string token) => ReadCnpjSerial(token);
        public static string ReadTokenImei(string token) => ReadImeiSerial(token);
        public static string ReadTokenMessage(string token) => ReadMessageSerial(token);
        public static string ReadTokenExpiration(string token) => ReadExpirationSerial(token).ToString();

        public static string GenerateToken(string cnpj, string imei, DateTime dtRequest, int messageID) => TreatmentToken(cnpj, imei, dtRequest, messageID);
        public static bool IsToken(string token) => IsValidToken(token);
    }
}
