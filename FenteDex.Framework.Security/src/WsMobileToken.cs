/*
 * Builds and reads an encrypted token whose plain text uses fixed positions. It holds 14 reversed
 * CNPJ characters at 0, a 34-letter date block at 14, a 6-digit message field at 48 and the
 * reversed IMEI from 54. GenerateToken assembles these pieces and encrypts them with TripleDES
 * through WsMobileEncryption. The Read methods decrypt the token, cut the same offsets back out
 * and reverse each piece again. Digits in the date block are stored as letters, where a letter's
 * index in letters is its digit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.Security {
    public class WsMobileObject {
        public int ID { get; set; }

        public string Description { get; set; }
    }

    public static class WsMobileToken {
        #region estrutura do token
        // cnpj + datas + messageid + imei
        // solicitacao + autorizacao

        // C = 0
        // Z = 1
        // q = 2
        // h = 3
        // I = 4
        // K = 5
        // x = 6
        // D = 7
        // a = 8
        // W = 9
        #endregion

        private static ArrayList letters = new ArrayList() { "C", "Z", "q", "h", "I", "K", "x", "D", "a", "W" };

        private static string TreatmentCnpj(string cnpj) {
            cnpj = cnpj.Replace(".", "").Replace("-", "").Replace("/", "");

            var stcnpj = string.Empty;
            var alcnpj = new ArrayList();

            // After dots, dashes and slashes are stripped, at least 14 characters must remain or
            // Substring throws; anything past 14 is dropped.
            for (var i = 0; i < 14; i++) {
                alcnpj.Add(cnpj.Substring(i, 1));
            }

            alcnpj.Reverse();

            foreach (var s in alcnpj) {
                stcnpj += s;
            }

            return stcnpj;
        }

        private static string TreatmentDateExpiration(DateTime dtSolicitacao) {
            var al = new ArrayList();
            var st = string.Empty;
            var dtPart1 = string.Format("{0:ddMMyyyyHHmmss}", dtSolicitacao);
            var dtPart2 = string.Format("{0:ddMMyyyyHHmmss}", DateTime.Now);
            var add = 1;
            var dt = string.Empty;

            // Interleaves the request time and the current time field by field, then appends
            // "000001". The lengths 2+2+2+2+4+4+6+6+6 give the 34 digits the readers expect.
            dt = dtPart1.Substring(0, 2) + dtPart2.Substring(0, 2) +
                        dtPart1.Substring(2, 2) + dtPart2.Substring(2, 2) +
                        dtPart1.Substring(4, 4) + dtPart2.Substring(4, 4) +
                        dtPart1.Substring(8, 6) + dtPart2.Substring(8, 6) + add.ToString().PadLeft(6, '0');

            for (var i = 0; i < dt.Length; i++) {
                al.Add(dt.Substring(i, 1));
            }

            al.Reverse();

            foreach (var s in al) {
                // Each digit becomes its letter, "0" to "C" and "9" to "W"; after the reverse, the
                // "000001" tail comes first as "ZCCCCC".
                st += (string)letters[Convert.ToInt16(s)];
            }

            return st;
        }

        /// <summary>
        /// Looks up the WsMobileEnum description for mensagemID and returns it reversed. With no
        /// match the result is empty; with duplicate IDs the last match wins.
        /// </summary>
        private static string TreatmentMessage(int mensagemID) {
            var al = new ArrayList();
            var st = string.Empty;
            var wsExceptions = new List<WsMobileObject>();
            var szMessage = string.Empty;

            foreach (var item in typeof(WsMobileEnum).ValuesToDictionary()) {
                wsExceptions.Add(new WsMobileObject { ID = item.Key, Description = item.Value });
            }

            foreach (var item in wsExceptions) {
                if (item.ID.Equals(mensagemID)) {
                    szMessage = item.Description;
                }
            }

            for (var i = 0; i < szMessage.Length; i++) {
                al.Add(szMessage.Substring(i, 1));
            }

            al.Reverse();

            foreach (var s in al) {
                st += s;
            }

            return st;
        }

        private static string TreatmentImei(string imei) {
            var al = new ArrayList();
            var st = string.Empty;

            for (var i = 0; i < imei.Length; i++) {
                al.Add(imei.Substring(i, 1));
            }

            al.Reverse();

            foreach (var s in al) {
                st += s;
            }

            return st;
        }

        /// <summary>
        /// The order of the pieces fixes the offsets the Read methods use, so changing any piece's
        /// length shifts every later field.
        /// </summary>
        private static string TreatmentToken(string cnpj, string imei, DateTime dtRequest, int messageID) {
            var encryption = new WsMobileEncryption(CryptProviderEnum.TripleDES);

            var tokencnpj = TreatmentCnpj(cnpj);
            var tokendt = TreatmentDateExpiration(dtRequest);
            var tokenimei = TreatmentImei(imei);
            // PadRight fills on the right, so 12 becomes "120000". An ID of more than six digits
            // lengthens the field and moves the IMEI start past 54.
            var tokenmsg = messageID.ToString().PadRight(6, '0');
            var token = tokencnpj + tokendt + tokenmsg + tokenimei;

            return encryption.Encrypt(token);
        }

        internal static string ReadCnpjSerial(string token) {
            var encryption = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            var de = encryption.Decrypt(token);
            var alcnpj = new ArrayList();
            // Reversing the first 14 characters restores the cleaned CNPJ in its original order.
            var tokencnpj = de.Substring(0, 14);
            var sztokencnpj = string.Empty;

            for (var i = 0; i < tokencnpj.Length; i++) {
                alcnpj.Add(tokencnpj.Substring(i, 1));
            }

            alcnpj.Reverse();

            foreach (var s in alcnpj) {
                sztokencnpj += s;
            }

            return sztokencnpj;
        }

        internal static string ReadDateSerial(string szSerial) {
            var al = new ArrayList();
            // Uses szSerial as given, with no decryption. It skips the six expiry letters at 14
            // and takes the remaining 28 letters of the date block.
            var tokendt = szSerial.Substring(20, 28);
            var sztokendt = string.Empty;
            var solicitacao = string.Empty;
            var autorizacao = string.Empty;

            for (var i = 0; i < tokendt.Length; i++) {
                al.Add(tokendt.Substring(i, 1));
            }

            al.Reverse();

            foreach (var s in al) {
                // IndexOf gives -1 for a character not in letters, which appends "-1".
                var index = letters.IndexOf(s);
                sztokendt += Convert.ToString(index);
            }

            // After the reverse, the digits follow the build order: positions 0-1, 4-5, 8-11 and
            // 16-21 hold the request's day, month, year and time.
            solicitacao = (sztokendt.Substring(0, 2) + @"/" + sztokendt.Substring(4, 2) + @"/" + sztokendt.Substring(8, 4)) + @" " +
                          (sztokendt.Substring(16, 2) + @":" + sztokendt.Substring(18, 2) + @":" + sztokendt.Substring(20, 2));

            // Positions 2-3, 6-7, 12-15 and 22-27 come from DateTime.Now at the moment the token
            // was generated.
            autorizacao = sztokendt.Substring(2, 2) + @"/" + sztokendt.Substring(6, 2) + @"/" + sztokendt.Substring(12, 4) + @" " +
                          sztokendt.Substring(22, 2) + @":" + sztokendt.Substring(24, 2) + @":" + sztokendt.Substring(26, 2);

            sztokendt = "Solicitação: " + solicitacao + " / Autorização: " + autorizacao;

            return sztokendt;
        }

        internal static string ReadImeiSerial(string token) {
            var encryption = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            var de = encryption.Decrypt(token);
            var alimei = new ArrayList();
            // Everything after the message field is the reversed IMEI, so its length follows from
            // the token's length.
            var tokenimei = de.Substring(54, de.Length - 54);
            var sztokenimei = string.Empty;

            for (var i = 0; i < tokenimei.Length; i++) {
                alimei.Add(tokenimei.Substring(i, 1));
            }

            alimei.Reverse();

            foreach (var s in alimei) {
                sztokenimei += s;
            }

            return sztokenimei;
        }

        private static int ReadExpirationSerial(string token) {
            var encryption = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            var de = encryption.Decrypt(token);
            var al = new ArrayList();
            // The first six letters of the date block reverse to the "000001" suffix, so tokens
            // built by GenerateToken read back as 1.
            var tokendt = de.Substring(14, 6);
            var sztokendt = string.Empty;

            for (var i = 0; i < tokendt.Length; i++) {
                al.Add(tokendt.Substring(i, 1));
            }

            al.Reverse();

            foreach (var s in al) {
                var index = letters.IndexOf(s);
                sztokendt += Convert.ToString(index);
            }

            return Convert.ToInt16(sztokendt);
        }

        private static string ReadMessageSerial(string token) {
            var encryption = new WsMobileEncryption(CryptProviderEnum.TripleDES);
            var de = encryption.Decrypt(token);
            var al = new ArrayList();
            var wsExceptions = new List<WsMobileObject>();
            var tokenmsg = de.Substring(48, 6);
            var sztokenmsg = string.Empty;

            for (var i = 0; i < tokenmsg.Length; i++) {
                al.Add(tokenmsg.Substring(i, 1));
            }

            // The six characters are reversed and parsed as Int16 before the enum lookup. Without
            // a matching ID, the reversed digits are returned as they are.
            al.Reverse();

            foreach (var s in al) {
                sztokenmsg += s;
            }

            foreach (var item in typeof(WsMobileEnum).ValuesToDictionary()) {
                wsExceptions.Add(new WsMobileObject { ID = item.Key, Description = item.Value });
            }

            foreach (var item in wsExceptions) {
                if (item.ID.Equals(Convert.ToInt16(sztokenmsg))) {
                    sztokenmsg = item.Description;
                    break;
                }
            }

            return sztokenmsg;
        }

        private static bool IsValidToken(string token) {
            // Any exception from decrypting or cutting the token gives false; otherwise the token
            // is valid when its CNPJ part passes CNPJValidator.
            try {
                return CNPJValidator.IsValid(ReadCnpjSerial(token));
            }
            catch {
                return false;
            }
        }

        // métodos públicos com nomenclatura de padrão limpo
        // nesses métodos podemos fazer ajustes ao necessário
        // sem precisar alterar nada em outros objetos

        public static string ReadTokenCnpj(string token) {
            return ReadCnpjSerial(token);
        }

        public static string ReadTokenImei(string token) {
            return ReadImeiSerial(token);
        }

        public static string ReadTokenMessage(string token) {
            return ReadMessageSerial(token);
        }

        public static string ReadTokenExpiration(string token) {
            return ReadExpirationSerial(token).ToString();
        }

        /// <summary>
        /// dtRequest is stored as the request time; the authorization time comes from the clock at
        /// the moment of this call.
        /// </summary>
        public static string GenerateToken(string cnpj, string imei, DateTime dtRequest, int messageID) {
            return TreatmentToken(cnpj, imei, dtRequest, messageID);
        }

        public static bool IsToken(string token) {
            return IsValidToken(token);
        }
    }
}
