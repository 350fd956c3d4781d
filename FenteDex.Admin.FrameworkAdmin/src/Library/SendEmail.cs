/*
 * Sends e-mail from a fixed set of sender accounts, picking each account by an EmitenteEmail value
 * and delivering it by one of two routes: System.Net.Mail SmtpClient with a user and password, or
 * Chilkat MailMan with a Gmail OAuth 2 access token. SendMail looks up the account and hands every
 * option to the matching private sender. Both senders first pass the body through
 * SendMail_AddHtml. The Gmail route gets its token from SendMail_Gmail_Auth, which keeps the token
 * in a JSON file beside the executable, runs the browser flow when the file is missing and
 * refreshes the token when this instance's timer has run out. SaveSendMail_Notifier only stamps
 * sender fields on a database row and saves it; it sends nothing.
 */
using Chilkat;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    /// <summary>
    /// Each instance builds its own account list and token timer, so the timer state is not shared
    /// between instances.
    /// </summary>
    public class SendEmail
    {
        /// <summary>
        /// Moment after which the stored Gmail access token is refreshed. It starts at
        /// DateTime.MinValue, so the first Gmail send of a new instance refreshes the token
        /// whenever the token file already exists. One field serves all accounts.
        /// </summary>
        private DateTime refreshToken;
        /// <summary>
        /// Sender accounts keyed by Id. Their values 0, 1 and 2 match the EmitenteEmail values cast
        /// to int.
        /// </summary>
        private List<Provedor_Email> provedores;
        private Global license;

        /// <summary>
        /// ToList hands callers a new list, but its entries are the same objects, so editing an
        /// entry changes what this instance sends with.
        /// </summary>
        public List<Provedor_Email> Emails_Testes => provedores?.ToList();
        /// <summary>
        /// Fixed recipient strings for callers. The responsible list packs two addresses separated
        /// by a semicolon.
        /// </summary>
        public string Destinatarios_PublicacaoVersao => "releases@company.example";
        public string Destinatarios_Responsavel => "manager1@company.example; manager2@company.example";
        public string Destinatarios_CopiaOculta => "finance@company.example";

        public SendEmail()
        {
            //https://www.chilkatsoft.com/p/p_271.asp
            license = new Global();
            // Runs before any Chilkat object is created in this class; its result is not checked.
            license.UnlockBundle("CHILKAT_UNLOCK_CODE");

            provedores = new List<Provedor_Email>()
            {
                // Gmail exemplo: SMTP com OAuth 2
                new Provedor_Email()
                {
                    // The only account with OAuth settings, and the one EmitenteEmail.Financeiro
                    // selects. Its token file name interpolates the literal 0, giving
                    // gmailSmtp_0.json in the application base directory.
                    Id = 0,
                    OAuth_ClientId = "GOOGLE_OAUTH_CLIENT_ID",
                    OAuth_ClientSecret = "GOOGLE_OAUTH_CLIENT_SECRET",
                    OAuth_PortListening = 55568,
                    OAuth_Path_File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"gmailSmtp_{0}.json"),
                    Provedor = "Gmail",
                    Provedor_Smtp = "smtp.gmail.com",
                    Provedor_Smtp_Port = 587,
                    Pwd = "SMTP_PASSWORD",
                    User = "finance.mailer@gmail.com"
                },
                new Provedor_Email()
                {
                    Id = 1,
                    Provedor = "Zimbra",
                    Provedor_Smtp = "mail.company.example",
                    Provedor_Smtp_Port = 587,
                    Pwd = "SMTP_PASSWORD",
                    User = "support@company.example"
                },
                new Provedor_Email()
                {
                    Id = 2,
                    Provedor = "Zimbra",
                    Provedor_Smtp = "mail.company.example",
                    Provedor_Smtp_Port = 587,
                    Pwd = "SMTP_PASSWORD",
                    User = "sales@company.example"
                }
            };

            // One SMTP server ("host:port", appSettings "SmtpServer" of the program's config) for every
            // account; without it each account keeps its own server above.
            var smtp = ConfigurationManager.AppSettings["SmtpServer"];
            // With "relay:2525" every account gets host "relay" and port 2525. A value without a
            // colon makes index 1 throw IndexOutOfRangeException, and a non-numeric port throws
            // FormatException, both from the constructor.
            if (!string.IsNullOrEmpty(smtp))
                foreach (var provedor in provedores)
                {
                    provedor.Provedor_Smtp = smtp.Split(':')[0];
                    provedor.Provedor_Smtp_Port = int.Parse(smtp.Split(':')[1]);
                }
        }

        public EmitenteEmail GetIdEmitenteFromEmail(string sEmail)
        {
            // The match on User is exact and case-sensitive; an unknown or null address falls back
            // to Suporte instead of failing.
            var provedor = provedores.FirstOrDefault(a => a.User == sEmail);
            if (provedor == null) return EmitenteEmail.Suporte;

            // The cast works because each Id equals the EmitenteEmail value it belongs to.
            return (EmitenteEmail)provedor.Id;
        }

        public void SaveSendMail_Notifier(DBModel_TechAdmin context, EmitenteEmail emitente, T016_EmailsTitulos sender)
        {
            // This lookup misses only for an int outside 0 to 2 cast to EmitenteEmail, since the
            // three accounts cover every defined value.
            var provedor = provedores.FirstOrDefault(a => a.Id == (int)emitente);
            if (provedor == null)
                throw new InvalidOperationException("Usuario não encontrado. Favor rever fonte.");

            // The passed entity is changed in place before it is added, so the caller's object
            // carries these values afterwards.
            sender.T016_EmailEmitente = provedor.User;
            // Uses the enum's Description attribute, for example "FenteDex [ Suporte ]".
            sender.T016_EmailNomeDisplay = $"FenteDex [ {emitente.GetDescription()} ]";
            
            context.T016_EmailsTitulos.Add(sender);
            // This only persists the row; nothing is mailed by this method.
            context.SaveChanges();
        }

        public void SendMail(
            EmitenteEmail emitente,
            List<string> destinatarios, string assunto, string mensagem, bool html = false,
            List<string> anexos = null, MailPriority prioridade = MailPriority.Normal, bool confirmarLeitura = true, string resposta = null, string displayName = null,
            Dictionary<string, byte[]> anexosBytes = null)
        {
            try
            {

                // Aliases such as Hosting resolve to the same int, and so to the same account, as
                // the value they repeat.
                var provedor = provedores.FirstOrDefault(a => a.Id == (int)emitente);

                if (provedor == null)
                    throw new InvalidOperationException("Usuario não encontrado. Favor rever fonte.");

                // Dispatch is on the provider text, not the Id; a provider string matching neither
                // case returns without sending and without error.
                switch (provedor.Provedor)
                {
                    case "Gmail":
                        SendMail_Gmail(provedor, destinatarios, assunto, mensagem, html, anexos, confirmarLeitura, resposta, displayName, anexosBytes);
                        break;
                    case "Zimbra":
                        SendMail_Zimbra(provedor, destinatarios, assunto, mensagem, html, anexos, prioridade, confirmarLeitura, resposta, displayName, anexosBytes);
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                // Both handlers log the message and rethrow with a bare throw, which keeps the
                // original stack trace for the caller.
                Console.WriteLine(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }

        }

        private void SendMail_Zimbra(Provedor_Email provedor, List<string> destinatarios, string assunto,
            string mensagem,
            bool html = false,
            List<string> anexos = null, MailPriority prioridade = MailPriority.Normal,
            bool confirmarLeitura = true, string resposta = null, string displayName = null, Dictionary<string, byte[]> anexosBytes = null)
        {
            using (var email = new MailMessage())
            {
                // Wrapping runs before the recipient filter below, so the footer lists every
                // address given, including ones later dropped as invalid.
                mensagem = SendMail_AddHtml(html, destinatarios, assunto, mensagem);

                email.Body = mensagem;
                email.Subject = assunto;

                // Without a display name, the From header shows just the account address.
                email.From = string.IsNullOrEmpty(displayName) ? new MailAddress(provedor.User) : new MailAddress(provedor.User, displayName);
                email.IsBodyHtml = html;
                email.Priority = prioridade;
                // UTF-8 for headers, subject and body keeps the Portuguese accents of the subject
                // and footer intact.
                email.HeadersEncoding = email.SubjectEncoding = email.BodyEncoding = Encoding.UTF8;
                // Asks the server for delivery status notices only on failure or delay, not on
                // success.
                email.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay;

                if (resposta != null)
                {
                    // Entries are split on semicolons, and any entry IsEmail rejects is skipped
                    // without notice.
                    var rps = resposta.Split(';');
                    foreach (var item in rps)
                        if (item.IsEmail())
                            email.ReplyToList.Add(item);
                }

                // This header asks the recipient's mail client to send a read receipt to the
                // sending account.
                if (confirmarLeitura)
                    email.Headers.Add("Disposition-Notification-To", provedor.User);

                // A null or empty collection only writes a console note. Byte attachments are
                // added before file attachments, so they come first. Their MemoryStreams are
                // disposed with the message by the enclosing using.
                if (anexosBytes == null)
                    Console.Write("Nada Faz!");
                else if (!anexosBytes.Any())
                    Console.Write("Nada Faz!");
                else
                    foreach (var anexo in anexosBytes)
                        email.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(anexo.Value), anexo.Key));

                // Attachment opens each path as a file, so a missing file throws here, before
                // anything is sent.
                if (anexos == null)
                    Console.Write("Nada Faz!");
                else if (!anexos.Any())
                    Console.Write("Nada Faz!");
                else
                    foreach (var anexo in anexos)
                        email.Attachments.Add(new System.Net.Mail.Attachment(anexo));

                // Recipient addresses that IsEmail rejects are dropped without notice.
                foreach (var item in destinatarios)
                    if (item.IsEmail())
                        email.To.Add(item);

                // The sending account is always copied, so the message still has a recipient and
                // is sent even when every To address was dropped.
                email.CC.Add(provedor.User);

                using (var smtp = new SmtpClient())
                {
                    smtp.Host = provedor.Provedor_Smtp;
                    smtp.Port = provedor.Provedor_Smtp_Port;
                    smtp.Credentials = new NetworkCredential(provedor.User, provedor.Pwd);
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // With EnableSsl on port 587, SmtpClient upgrades the plain connection with
                    // STARTTLS.
                    smtp.EnableSsl = true;
                    // Errors from Send are not caught here; SendMail logs and rethrows them.
                    smtp.Send(email);
                }
            }
        }

        private void SendMail_Gmail(Provedor_Email provedor, List<string> destinatarios, string assunto,
            string mensagem,
            bool html = false, List<string> anexos = null,
            bool confirmarLeitura = true, string resposta = null, string displayName = null, Dictionary<string, byte[]> anexosBytes = null)
        {
            // The token is fetched first, so a missing token file opens the browser before any
            // message is built.
            var accessToken = SendMail_Gmail_Auth(provedor);

            // On this route the prioridade argument is not taken at all.
            mensagem = SendMail_AddHtml(html, destinatarios, assunto, mensagem);
            //requires Chilkat v9.5.0.49 or greater.
            MailMan mailman = new MailMan();

            //  Gmail SMTP server address:
            mailman.SmtpHost = provedor.Provedor_Smtp;

            //  Gmail TLS SMTP port, 587 (Note: Gmail does not support the SSL SMTP port 465)
            mailman.SmtpPort = provedor.Provedor_Smtp_Port;

            //  Gmail requires TLS.
            mailman.StartTLS = true;

            //  Gmail requires that the SmtpUsername = the entire Gmail email address.
            mailman.SmtpUsername = provedor.User;

            // The OAuth 2 token takes the place of a password; no SMTP password is set.
            mailman.OAuth2AccessToken = accessToken;

            Email email = new Email();

            email.Subject = assunto;
            email.Body = mensagem;

            email.FromAddress = provedor.User;
            // FromName gets displayName as it is, null included.
            email.FromName = displayName;

            email.ReturnReceipt = confirmarLeitura; //  Request a read receipt..

            // Unlike the SmtpClient route, the reply-to string is passed whole, with no splitting
            // and no IsEmail checks.
            email.ReplyTo = resposta;

            // Recipients are joined with semicolons into one list for AddMultipleTo and are not
            // filtered.
            email.AddMultipleTo(string.Join(";", destinatarios));
            email.AddMultipleCC(provedor.User);

            if (anexosBytes == null)
                Console.Write("Nada Faz!");
            else if (!anexosBytes.Any())
                Console.Write("Nada Faz!");
            else
                foreach (var anexo in anexosBytes)
                    email.AddDataAttachment(anexo.Key, anexo.Value);

            if (anexos == null)
                Console.Write("Nada Faz!");
            else if (!anexos.Any())
                Console.Write("Nada Faz!");
            else
                foreach (var anexo in anexos)
                    email.AddFileAttachment(anexo);

            // SendEmail reports failure by returning false instead of throwing, which is why the
            // result is checked.
            var success = mailman.SendEmail(email);

            if (!success)
            {
                throw new InvalidOperationException(mailman.LastErrorText);
            }

            // This is reached only after a successful send; a failure throws before the connection
            // is closed.
            mailman.CloseSmtpConnection();
        }

        private string SendMail_Gmail_Auth(Provedor_Email provedor)
        {
            // There are three outcomes. A missing file starts the browser flow, an elapsed timer
            // triggers a refresh, and otherwise the stored token is reused unchanged.
            JsonObject json = new JsonObject();
            bool success = json.LoadFile(provedor.OAuth_Path_File);
            if (!success)
            {
                success = SendMail_Gmail_Auth_New(provedor);
                if (!success)
                {
                    throw new InvalidOperationException("Failed to load GMail access token file.");
                }

                // The file is reloaded because the browser flow has just rewritten it. The timer
                // is set 3500 seconds ahead, so a token obtained at 10:00:00 is refreshed on the
                // first send after 10:58:20.
                json.LoadFile(provedor.OAuth_Path_File);
                refreshToken = DateTime.Now.AddSeconds(3500);
            }
            //aualizar token pelo menos 1 veze hora precisar acessar internet via browser
            else if (refreshToken < DateTime.Now)
            {
                // A refresh happens only when the file already exists; the rewritten file is then
                // reloaded below.
                success = SendMail_Gmail_Auth_Refresh(provedor); // renova token.
                if (!success)
                {
                    throw new InvalidOperationException("Failed to load GMail access refresh token file.");
                }

                json.LoadFile(provedor.OAuth_Path_File);
                refreshToken = DateTime.Now.AddSeconds(3500);
            }
            // StringOf reads the top-level access_token key of the JSON held in the file.
            return json.StringOf("access_token");
        }

        private bool SendMail_Gmail_Auth_New(Provedor_Email provedor)
        {
            try
            {
                // Authorization code flow with PKCE S256. Chilkat listens on the account's local
                // port for the browser's redirect.
                OAuth2 oauth = new OAuth2();
                oauth.ListenPort = provedor.OAuth_PortListening;
                oauth.AuthorizationEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
                oauth.TokenEndpoint = "https://www.googleapis.com/oauth2/v4/token";
                oauth.ClientId = provedor.OAuth_ClientId;
                oauth.ClientSecret = provedor.OAuth_ClientSecret;
                oauth.CodeChallenge = true; //set to true if you want to use PKCE Authentication
                oauth.CodeChallengeMethod = "S256";
                oauth.Scope = "https://mail.google.com/";

                // StartAuth returns the address the browser must open to start the user's consent.
                var url = oauth.StartAuth();
                if (!oauth.LastMethodSuccess)
                {
                    throw new InvalidOperationException(oauth.LastErrorText);
                }

                //  Launch a web browser with the URL..
                System.Diagnostics.Process.Start(url);

                //  Wait a max of 30 seconds for a response from the web browser.
                //  IMPORTANT: This is typically done in a background thread.

                int numMsWaited = 0;
                // Polls every 100 ms for at most 30000 ms, which is 300 rounds, and blocks the
                // calling thread meanwhile. A state of 3 or higher means the flow has ended.
                while (numMsWaited < 30000 && oauth.AuthFlowState < 3)
                {
                    oauth.SleepMs(100);
                    numMsWaited += 100;
                }

                // Cancel stops the local listener before the timeout is reported.
                if (oauth.AuthFlowState < 3)
                {
                    oauth.Cancel();
                    throw new InvalidOperationException("No response from the browser!");
                }

                // By these checks, state 5 is failure, 4 is denial and 3 is success; any other
                // value is rejected.
                if (oauth.AuthFlowState == 5)
                {
                    throw new InvalidOperationException("OAuth2 failed to complete. Info error: " + oauth.FailureInfo);
                }
                if (oauth.AuthFlowState == 4)
                {
                    throw new InvalidOperationException("OAuth2 authorization was denied. Token Response: " + oauth.AccessTokenResponse);
                }
                if (oauth.AuthFlowState != 3)
                {
                    throw new InvalidOperationException("Unexpected AuthFlowState: " + Convert.ToString(oauth.AuthFlowState));
                }

                // If we make it here, we have successfully obtained an access token for the 
                //  user's authorization.  It is found in the AccessToken property.
                Chilkat.StringBuilder token = new Chilkat.StringBuilder();
                // The whole token response JSON, including the refresh token, overwrites the file
                // that SendMail_Gmail_Auth then reloads.
                token.Append(oauth.AccessTokenResponse);
                token.WriteFile(provedor.OAuth_Path_File, "utf-8", false);

                Console.WriteLine("OAuth2 authorization granted!");
                Console.WriteLine("Access Token obtained.");

                // This method either returns true or throws; it never returns false.
                return true;
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        private bool SendMail_Gmail_Auth_Refresh(Provedor_Email provedor)
        {
            try
            {
                JsonObject json = new JsonObject();
                // The refresh needs the refresh_token saved by the first authorization.
                bool success = json.LoadFile(provedor.OAuth_Path_File);
                if (!success)
                {
                    throw new InvalidOperationException("Failed to load GMail access token file.");
                }

                OAuth2 oauth = new OAuth2();
                oauth.TokenEndpoint = "https://www.googleapis.com/oauth2/v4/token";
                oauth.ClientId = provedor.OAuth_ClientId;
                oauth.ClientSecret = provedor.OAuth_ClientSecret;
                oauth.RefreshToken = json.StringOf("refresh_token");

                // Only the token endpoint is contacted, so no browser is needed.
                success = oauth.RefreshAccessToken();
                if (!success)
                {
                    throw new InvalidOperationException(oauth.LastErrorText);
                }

                // Only access_token is replaced; refresh_token and the other keys stay, so later
                // refreshes still work.
                json.UpdateString("access_token", oauth.AccessToken);

                Chilkat.StringBuilder token = new Chilkat.StringBuilder();
                // The JSON is written back pretty-printed over the same file.
                json.EmitCompact = false;
                json.EmitSb(token);
                token.WriteFile(provedor.OAuth_Path_File, "utf-8", false);

                Console.WriteLine("OAuth2 authorization granted!");
                Console.WriteLine("New Access Token obtained.");
                return true;
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Plain text comes back untouched. In HTML mode the body is wrapped in a full page that
        /// uses the subject as both title and heading, followed by a fixed footer.
        /// </summary>
        private string SendMail_AddHtml(bool html, List<string> destinatarios, string assunto, string mensagem)
        {
            if (html)
            {
                var sbTo = new System.Text.StringBuilder();

                foreach (var item in destinatarios)
                {
                    // A separator goes before every link except the first, so recipients ["x","y"]
                    // give link x, then "; ", then link y.
                    if (!string.IsNullOrEmpty(sbTo.ToString()))
                        sbTo.Append("; ");

                    sbTo.Append("<a href = \"mailto: " + item + "\">"+ item +"</a>");
                }

                // Subject and body are inserted as raw markup, so the caller's message must
                // already be HTML. The footer says the mail went only to the listed addresses,
                // adds a fixed Portuguese legal notice and embeds a JPEG logo as a data URI.
                return @"<html><head><title>" + assunto + @"</title></head><style>body {font-family: ""Open Sans"", -apple-system, BlinkMacSystemFont, ""Segoe UI"", Roboto, ""Helvetica Neue"", Arial, sans-serif;font-size: 1rem;line-height: 1.45;color: #000000;background-color: #ffffff;}</style><body><h1>" + assunto + "</h1>" + mensagem + "<br>" +
                    @"</body><footer><br><b>"+ $@"Este é um e-mail automático e não recebe respostas, foi enviado exclusivamente para o(s) endereço(s) a seguir: {sbTo}.<br>" +
                    "A divulgação, distribuição ou reprodução de seu conteúdo é legalmente vedada.<br>" +
                    "Caso a presente tenha sido recebida por equívoco, por favor, informe-nos.<br>" +
                    "Se você tiver dúvidas e quiser entrar em contato conosco conforme contato a baixo.<br>" +
                    "Como não podemos assegurar a legitimidade e integridade da informação contida nesta mensagem, as declarações feitas nela não obrigam a FenteDex.<br>" +
                    "A FenteDex reporta-se ainda a suas regras sobre assinaturas autorizadas para fins de reconhecimento dos efeitos legais de declarações realizadas em seu nome.<br>" +
                    "A empresa não aceita responsabilidade por danos causados por arquivos ou vírus transmitidos por esta mensagem.<br><br>" +
                    "</b><td style=\"width: 200px; \"><img src=\"data:image/jpeg;base64,LOGO_BASE64_PLACEHOLDER\"></td></footer></html>";
            }
            else
                return mensagem;
        }

        /// <summary>
        /// Values are cast to and from provider Ids, so renumbering them breaks the account lookup.
        /// </summary>
        public enum EmitenteEmail
        {
            [Description("Financeiro")]
            Financeiro = 0,
            [Description("Suporte")]
            Suporte = 1,
            [Description("Marketing")]
            Marketing = 2,
            // Names used by callers for accounts of the list above: receivables mail goes out from the
            // finance account; "Hosting" is the account on the hosted mail server that unknown senders
            // fall back to (GetIdEmitenteFromEmail), the support one.
            [Description("Financeiro")]
            contasareceber = Financeiro,
            /// <summary>
            /// Each alias carries the same Description as the value it repeats, so the display name
            /// built by SaveSendMail_Notifier reads the same whichever name a lookup by value
            /// returns.
            /// </summary>
            [Description("Suporte")]
            Hosting = Suporte,
        }
    }
}
