// Copy of FenteDex.Framework.Infra's Sms/Base/BaseServiceSending.cs in this namespace. That file cannot compile here: it
// names Infra's SimpleMessage (FenteDex.Framework.Infra.Sms), while the SMS classes here use their own.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Sms.Base
{
    /// <summary>
    /// Base for SMS service clients: it holds the credentials, endpoint and request settings, sends
    /// HTTP requests with Basic authentication, and checks message fields before a subclass sends
    /// them. Host has no default, so a subclass or caller must set it before any Send call.
    /// </summary>
    public class BaseServiceSending
    {
        /// <summary>
        /// ValidaMessage rejects a message text longer than this, so a 151-character text throws.
        /// </summary>
        public const int BodyMaxLength = 150;
        public const int IdMaxLength = 20;
        protected const string ContentTypeApp = "application/json";
        protected const string MethodPost = "POST";

        public string Account { get; set; }

        public string Password { get; set; }
        /// <summary>
        /// Send(start, end) formats both dates with this pattern in the invariant culture, giving
        /// day/month/year and 24-hour time.
        /// </summary>
        public const string DATE_FORMAT = "dd/MM/yyyy HH:mm:ss";
        public string Method { get; set; }
        public string ContentType { get; set; }
        public string Host { get; set; }

        /// <summary>
        /// Only ContentType and Method get defaults here; Host stays null until it is set.
        /// </summary>
        public BaseServiceSending(string account, string password)
        {
            Account = account;
            Password = password;
            ContentType = ContentTypeApp;
            Method = MethodPost;
        }

        /// <summary>
        /// Posts data as the UTF-8 request body and returns the whole response body as text. The
        /// header value is Base64 of the UTF-8 bytes of "Account:Password".
        /// </summary>
        internal string Send(string data)
        {
            var credentials = Account + ":" + Password;
            var utf8 = new UTF8Encoding();
            var encodedCredentials = Convert.ToBase64String(utf8.GetBytes(credentials));

            var messageBytes = utf8.GetBytes(data);

            var req = (HttpWebRequest)WebRequest.Create(Host);
            req.Method = Method;
            req.ContentType = ContentType;
            req.Accept = ContentTypeApp;
            req.Headers.Set("Authorization", "Basic " + encodedCredentials);
            // ContentLength is the byte count, not the character count, so "ç" counts as two
            // bytes; it must be set before the request stream is opened.
            req.ContentLength = messageBytes.Length;

            using (var reqStream = req.GetRequestStream())
            {
                reqStream.Write(messageBytes, 0, messageBytes.Length);
            }

            using (var response = req.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// recebe todas as mensagens de 24h antes a data da solicitação
        /// </summary>
        /// <returns></returns>
        internal string Send()
        {
            var credentials = Account + ":" + Password;
            var encodedCredentials = Convert.ToBase64String(new UTF8Encoding().GetBytes(credentials));

            var req = (HttpWebRequest)WebRequest.Create(Host);
            req.Method = Method;
            req.ContentType = ContentType;
            req.Accept = ContentTypeApp;
            req.Headers.Set("Authorization", "Basic " + encodedCredentials);
            req.PreAuthenticate = true;

            using (var response = req.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// recebe todas as mensagens da data
        /// </summary>
        /// <returns></returns>
        internal string Send(DateTime start, DateTime end)
        {
            // Both dates are formatted with DATE_FORMAT in the invariant culture and URL-encoded.
            var urlParameters = "startDate=" + Uri.EscapeDataString(start.ToString(DATE_FORMAT, CultureInfo.InvariantCulture))
                + "&endDate=" + Uri.EscapeDataString(end.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));

            var credentials = Account + ":" + Password;
            var encodedCredentials = Convert.ToBase64String(new UTF8Encoding().GetBytes(credentials));

            var utf8 = new UTF8Encoding();
            var messageBytes = utf8.GetBytes(urlParameters);

            var req = (HttpWebRequest)WebRequest.Create(Host);
            req.Method = Method;
            // This call overrides the content type with form encoding without changing the
            // ContentType property, so later calls still use it.
            req.ContentType = "application/x-www-form-urlencoded";
            req.Accept = ContentTypeApp;
            req.Headers.Set("Authorization", "Basic " + encodedCredentials);
            req.ContentLength = messageBytes.Length;

            using (var reqStream = req.GetRequestStream())
            {
                reqStream.Write(messageBytes, 0, messageBytes.Length);
            }

            using (var response = req.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Throws when Account or Password is empty or only spaces. A null value throws from Trim
        /// before the message check is reached.
        /// </summary>
        protected void ValidateAccountAndPasswor()
        {
            if (string.IsNullOrEmpty(Account.Trim()))
            {
                throw new Exception("O campo Account é obrigatório!");
            }

            if (string.IsNullOrEmpty(Password.Trim()))
            {
                throw new Exception("O campo Password é obrigatório!");
            }
        }

        /// <summary>
        /// to and msg are required, and msg may have at most 150 characters, counted before
        /// trimming. id is optional, with at most 20 characters. schedule is optional, but when
        /// given it must parse in the sortable "s" pattern, for example 2000-01-01T10:30:00. The
        /// parsed value is discarded; only the exception matters.
        /// </summary>
        protected void ValidaMessage(string to, string msg, string id, string schedule)
        {
            if (string.IsNullOrEmpty(to.Trim()))
            {
                throw new Exception("O campo to é obrigatório!");
            }

            if (string.IsNullOrEmpty(msg.Trim()))
            {
                throw new Exception("O campo msg é obrigatório!");
            }
            if (msg.Length > BodyMaxLength)
            {
                throw new Exception("O campo msg excede o limite de caracteres.");
            }

            if (id != null && id.Length > IdMaxLength)
            {
                throw new Exception("O campo id excede o limite de caracteres.");
            }

            if (!string.IsNullOrEmpty(schedule))
            {
                // jogar exceção caso não convertar
                DateTime.ParseExact(schedule, "s", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
            }
        }

        /// <summary>
        /// Checks the messages in order. The first invalid one throws, so later ones are not
        /// checked.
        /// </summary>
        protected void ValidaMessage(SimpleMessage[] msg)
        {
            foreach (var item in msg)
            {
                ValidaMessage(item.To, item.Message, item.Id, item.Schedule);
            }
        }
    }
}
