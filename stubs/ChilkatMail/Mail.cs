// Stand-in for Chilkat.MailMan, Chilkat.Email, Chilkat.JsonObject, Chilkat.OAuth2 and Chilkat.StringBuilder
// (the outside Chilkat library is not served). MailMan sends over SMTP with MailKit; OAuth2 is a sign-in
// stand-in that grants a token to the configured account (its client id) on authorization and refresh.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MimeKit;
using Newtonsoft.Json.Linq;

namespace Chilkat
{
    public class Email
    {
        readonly List<string> _to = new List<string>(), _cc = new List<string>();
        internal readonly List<MimePart> Attachments = new List<MimePart>();
        public string Subject { get; set; }
        public string Body { get; set; }
        public string FromAddress { get; set; }
        public string FromName { get; set; }
        public string ReplyTo { get; set; }
        public bool ReturnReceipt { get; set; }

        public bool AddMultipleTo(string addresses) => Add(_to, addresses);
        public bool AddMultipleCC(string addresses) => Add(_cc, addresses);

        static bool Add(List<string> list, string addresses)
        {
            list.AddRange((addresses ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0));
            return true;
        }

        public void AddDataAttachment(string fileName, byte[] data) =>
            Attachments.Add(new MimePart(MimeTypes.GetMimeType(fileName)) { FileName = fileName, Content = new MimeContent(new MemoryStream(data)), ContentTransferEncoding = ContentEncoding.Base64 });

        public bool AddFileAttachment(string path)
        {
            if (!File.Exists(path)) return false;
            AddDataAttachment(Path.GetFileName(path), File.ReadAllBytes(path));
            return true;
        }

        internal MimeMessage ToMime()
        {
            var message = new MimeMessage { Subject = Subject ?? "" };
            message.From.Add(new MailboxAddress(FromName ?? "", FromAddress));
            message.To.AddRange(_to.Select(MailboxAddress.Parse));
            message.Cc.AddRange(_cc.Select(MailboxAddress.Parse));
            if (!string.IsNullOrEmpty(ReplyTo)) message.ReplyTo.AddRange(InternetAddressList.Parse(ReplyTo.Replace(';', ',')));
            if (ReturnReceipt && FromAddress != null) message.Headers.Add("Disposition-Notification-To", FromAddress);
            var body = Body ?? "";
            var text = new TextPart(body.TrimStart().StartsWith("<") ? "html" : "plain") { Text = body };
            if (Attachments.Count == 0) message.Body = text;
            else
            {
                var mixed = new Multipart("mixed") { text };
                foreach (var part in Attachments) mixed.Add(part);
                message.Body = mixed;
            }
            return message;
        }
    }

    public class MailMan
    {
        readonly MailKit.Net.Smtp.SmtpClient _client = new MailKit.Net.Smtp.SmtpClient();
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; } = 25;
        public bool StartTLS { get; set; }
        public string SmtpUsername { get; set; }
        public string OAuth2AccessToken { get; set; }
        public string LastErrorText { get; private set; } = "";

        public bool SendEmail(Email email)
        {
            try
            {
                if (!_client.IsConnected)
                {
                    // Chilkat checks the server certificate only when RequireSslCertVerify is set (default off).
                    _client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
                    _client.Connect(SmtpHost, SmtpPort, StartTLS ? MailKit.Security.SecureSocketOptions.StartTls : MailKit.Security.SecureSocketOptions.Auto);
                    if (!string.IsNullOrEmpty(OAuth2AccessToken))
                        _client.Authenticate(new MailKit.Security.SaslMechanismOAuth2(SmtpUsername, OAuth2AccessToken));
                }
                _client.Send(email.ToMime());
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool CloseSmtpConnection()
        {
            if (_client.IsConnected) _client.Disconnect(true);
            return true;
        }
    }

    public class JsonObject
    {
        JObject _json = new JObject();
        public bool EmitCompact { get; set; } = true;

        public bool LoadFile(string path)
        {
            try { _json = JObject.Parse(File.ReadAllText(path)); return true; }
            catch (Exception) { return false; }
        }

        public string StringOf(string name) => (string)_json.SelectToken(name);

        public bool UpdateString(string name, string value)
        {
            _json[name] = value;
            return true;
        }

        public bool EmitSb(StringBuilder sb)
        {
            sb.Append(_json.ToString(EmitCompact ? Newtonsoft.Json.Formatting.None : Newtonsoft.Json.Formatting.Indented));
            return true;
        }
    }

    public class StringBuilder
    {
        readonly System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        public bool Append(string value) { _sb.Append(value); return true; }

        public bool WriteFile(string path, string charset, bool emitBom)
        {
            File.WriteAllText(path, _sb.ToString(), emitBom ? Encoding.GetEncoding(charset) : new UTF8Encoding(false));
            return true;
        }

        public override string ToString() => _sb.ToString();
    }

    /// <summary>Sign-in stand-in: the account with a client id is granted a new token (AuthFlowState 3) on
    /// authorization, and on refresh with its refresh token; without one it is refused (AuthFlowState 4).</summary>
    public class OAuth2
    {
        public int ListenPort { get; set; }
        public string AuthorizationEndpoint { get; set; }
        public string TokenEndpoint { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public bool CodeChallenge { get; set; }
        public string CodeChallengeMethod { get; set; }
        public string Scope { get; set; }
        public string RefreshToken { get; set; }
        public string AccessToken { get; private set; } = "";
        public string AccessTokenResponse { get; private set; } = "";
        public string FailureInfo { get; private set; } = "";
        public string LastErrorText { get; private set; } = "";
        public bool LastMethodSuccess { get; private set; }
        public int AuthFlowState { get; private set; }

        public string StartAuth()
        {
            var granted = Grant();
            AuthFlowState = granted ? 3 : 4;
            AccessTokenResponse = granted
                ? new JObject { ["access_token"] = AccessToken, ["refresh_token"] = "refresh-" + AccessToken, ["token_type"] = "Bearer", ["expires_in"] = 3600 }.ToString()
                : "{\"error\":\"access_denied\"}";
            LastMethodSuccess = true;
            return $"{AuthorizationEndpoint}?client_id={Uri.EscapeDataString(ClientId ?? "")}&scope={Uri.EscapeDataString(Scope ?? "")}&response_type=code";
        }

        public bool RefreshAccessToken()
        {
            LastErrorText = string.IsNullOrEmpty(RefreshToken) ? "The token endpoint refused the refresh token." : "";
            return LastMethodSuccess = !string.IsNullOrEmpty(RefreshToken) && Grant();
        }

        bool Grant()
        {
            if (string.IsNullOrEmpty(ClientId)) return false;
            AccessToken = Guid.NewGuid().ToString("N");
            return true;
        }

        public bool Cancel() => true;
        public void SleepMs(int ms) => Thread.Sleep(ms);
    }
}
