/*
 * Static helpers for an admin desktop tool: mail through one fixed SMTP host with file-path or
 * in-memory attachments, SMS to numbers that pass a cell-phone check, discovery of SQL Server
 * instances on the network, random and date-derived passwords, local IP addresses, Windows and
 * .NET Framework versions, Windows event log entries, and lookups on Syncfusion
 * MultiColumnComboBox controls. No state is shared. Every member is static and stands alone,
 * except that GerarSenha draws each number through ProximoAleatorio and VersionDotNet maps its
 * registry value through CheckFor45PlusVersion.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Sql;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using FenteDex.Framework.InfraStandard.Commons.Extensions;
    using Microsoft.Win32;
    using FenteDex.Framework.InfraStandard.Commons.Sms;
    using FenteDex.Framework.InfraStandard.Commons.Sms.Json;

    public class Misc
    {
        public static string urlFilaVersao
        {
            get { return "http://srv-queue.example/downloadqueue/app/#/report"; }
        }

        public static string urlPortalBackupAcesso
        {
            get { return "http://backup-portal.example/tsbc/#/"; }
        }

        /// <param name="emitente">remetente</param>
        /// <param name="destinatario">Pode enviar para vários destinatários de uma só vez</param>
        /// <param name="assunto">assunto do e-mail</param>
        /// <param name="mensagem">mensagem do e-mail</param>
        /// <param name="html">html ou não deste e-mail</param>
        /// <param name="anexos">lista de anexos</param>
        /// <param name="prioridade">prioridade da mensagem</param>
        /// <param name="confirmarLeitura">confirmar leitura da mensgem</param>
        /// <param name="resposta">caso queira enviar para uma conta "noreply" para não ser respondido, você pode informar para que email responder a mensgem</param>
        public static void EnviaEmail(string emitente, List<string> destinatario, string assunto, string mensagem, bool html = false, List<string> anexos = null, MailPriority prioridade = MailPriority.Normal, bool confirmarLeitura = true, string resposta = null, string displayName = null)
        {
            // Builds the message, optionally wrapping the body in an HTML template, fills sender,
            // reply-to, read receipt, attachments and recipients, then sends it synchronously over
            // SMTP with TLS on port 587; SMTP errors are not caught and reach the caller.
            using (MailMessage m = new MailMessage())
            {
                if (html == true)
                {
                    // The footer lists every entry of destinatario as a mailto link; a separator
                    // is appended only once the builder holds text, so two entries give "link1;
                    // link2".
                    StringBuilder emailsDestino = new StringBuilder();
                    foreach (var l in destinatario)
                    {
                        if (!string.IsNullOrEmpty(emailsDestino.ToString()))
                        {
                            emailsDestino.Append("; ");
                        }

                        emailsDestino.Append("<a href = \"mailto: " + l + "\">" + l + "</a>");
                    }

                    // Subject and body are concatenated into the markup unescaped, so any HTML
                    // they contain is rendered as markup.
                    mensagem = "<html><head><title>" + assunto + "</title></head>" +

                               "<style>body {font-family: \"Open Sans\", -apple-system, BlinkMacSystemFont, \"Segoe UI\", Roboto, \"Helvetica Neue\", Arial, sans-serif;font-size: 1rem;line-height: 1.45;color: #000000;background-color: #ffffff;}</style>" +

                               "<body><h1>" + assunto + "</h1>" + mensagem + "<br></body>" +

                               "<footer>" +
                               "<br>" +
                               "<b>" +
                               string.Format("Este é um e-mail automático e não recebe respostas, foi enviado exclusivamente para o(s) endereço(s) a seguir: {0}.<br>", emailsDestino) +
                               "A divulgação, distribuição ou reprodução de seu conteúdo é legalmente vedada.<br>" + "Caso a presente tenha sido recebida por equívoco, por favor, informe-nos.<br>" + "Se você tiver dúvidas e quiser entrar em contato conosco conforme contato a baixo.<br>" + "Como não podemos assegurar a legitimidade e integridade da informação contida nesta mensagem, as declarações feitas nela não obrigam a FenteDex.<br>" + "A FenteDex reporta-se ainda a suas regras sobre assinaturas autorizadas para fins de reconhecimento dos efeitos legais de declarações realizadas em seu nome.<br>" + "A empresa não aceita responsabilidade por danos causados por arquivos ou vírus transmitidos por esta mensagem.<br><br>" +
                               "</b>" +

                               "<td style=\"width: 200px; \">" +
                               "<img src=\"data:image/jpeg;base64,LOGO_IMAGE_BASE64\"></td></footer></html>";
                }

                // When html is false the caller's text is sent as given, with no footer.
                m.Body = mensagem;
                m.Subject = assunto;
                m.From = string.IsNullOrEmpty(displayName) ? new MailAddress(emitente) : new MailAddress(emitente, displayName);
                m.IsBodyHtml = html;
                m.HeadersEncoding = m.SubjectEncoding = m.BodyEncoding = Encoding.UTF8;
                m.Priority = prioridade;
                // Delivery status notifications are requested only for failure or delay, never for
                // success.
                m.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay;

                if (resposta != null)
                {
                    // Several reply-to addresses may be given separated by ';'; entries that fail
                    // IsEmail are dropped without notice.
                    foreach (string mails in resposta.Split(';'))
                    {
                        if (mails.IsEmail()) m.ReplyToList.Add(mails);
                    }
                }

                if (confirmarLeitura) m.Headers.Add("Disposition-Notification-To", emitente);

                // A null or empty list only writes to the console; otherwise each entry is read as
                // a file path, and a path that cannot be opened throws before anything is sent.
                if (anexos == null) Console.Write("Nada Faz!");
                else if (!anexos.Any()) Console.Write("Nada Faz!");
                else
                {
                    foreach (string a in anexos)
                        m.Attachments.Add(new Attachment(a));
                }

                // Recipients failing IsEmail are skipped; if none pass, the sender still gets the
                // message through the CC added below.
                foreach (string mail in destinatario)
                    if (mail.IsEmail()) m.To.Add(mail);

                m.CC.Add(emitente);
                using (SmtpClient smtp = new SmtpClient())
                {
                    smtp.Host = "mail.fentedexnet.example";
                    smtp.Port = 587;
                    // The login user is the sender address itself, so emitente must be a mailbox
                    // that can authenticate on this host.
                    smtp.Credentials = new NetworkCredential(emitente, "SMTP_PASSWORD"); //autentica a conta de envio
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.EnableSsl = true;
                    smtp.Send(m);
                }
            }
        }

        /// <summary>
        /// Same sending flow as the file-path overload, but the body is sent as given without the
        /// HTML template, and attachments come from memory.
        /// </summary>
        public static void EnviaEmail(string emitente, List<string> destinatario, string assunto, string mensagem, bool html = false, Dictionary<string, byte[]> anexos = null, MailPriority prioridade = MailPriority.Normal, bool confirmarLeitura = true, string resposta = null, string displayName = null)
        {
            using (MailMessage m = new MailMessage())
            {
                m.Body = mensagem;
                m.Subject = assunto;
                m.From = string.IsNullOrEmpty(displayName) ? new MailAddress(emitente) : new MailAddress(emitente, displayName);
                m.IsBodyHtml = html;
                m.HeadersEncoding = m.SubjectEncoding = m.BodyEncoding = Encoding.UTF8;
                m.Priority = prioridade;
                m.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay;

                if (resposta != null)
                {
                    foreach (string mails in resposta.Split(';'))
                    {
                        if (mails.IsEmail()) m.ReplyToList.Add(mails);
                    }
                }

                if (confirmarLeitura) m.Headers.Add("Disposition-Notification-To", emitente);

                if (anexos != null)
                {
                    // Each key becomes the attachment file name and each value its content; the
                    // streams are released when the MailMessage is disposed with its attachments.
                    foreach (var a in anexos)
                        m.Attachments.Add(new Attachment(new MemoryStream(a.Value), a.Key));
                }

                foreach (string mail in destinatario)
                    if (mail.IsEmail()) m.To.Add(mail);

                m.CC.Add(emitente);
                using (SmtpClient smtp = new SmtpClient())
                {
                    smtp.Host = "mail.fentedexnet.example";
                    smtp.Port = 587;
                    smtp.Credentials = new NetworkCredential(emitente, "SMTP_PASSWORD"); //autentica a conta de envio
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.EnableSsl = true;
                    smtp.Send(m);
                }
            }
        }

        public static void EnviaSMS(string De, string telefone_Para, string message)
        {
            // Null or empty numbers, and numbers that fail IsCellPhone after cleaning, are ignored
            // silently, with nothing thrown or logged.
            if (!string.IsNullOrEmpty(telefone_Para))
            {
                telefone_Para = telefone_Para.RemoveSpecialChars().RemoveIlegalCharsOnlyLetters().Trim();
                if (telefone_Para.IsCellPhone())
                {
                    var Sms = new SimpleMessage()
                    {
                        From = De,
                        To = "55" + telefone_Para.TrimStart('0'),
                        Message = message,
                        AggregateId = "SMS_AGGREGATE_ID"
                    };

                    var client = new SimpleSending("SMS_USERNAME", "SMS_PASSWORD");
                    var result = client.Send(Sms);
                    // The gateway result is only written to the console; the caller gets no
                    // indication of success.
                    Console.Write(result);
                }
            }
        }

        /// <summary>
        /// Returns one entry per discovered server, "Server\Instance" when an instance name exists,
        /// else just "Server"; returns null, not an empty array, when the enumeration finds
        /// nothing.
        /// </summary>
        public static string[] GetAllSqlServersDataSources()
        {
            var instance = SqlDataSourceEnumerator.Instance;
            var table = instance.GetDataSources();
            var rows = table.Select();
            string servers = null;
            string[] listOfSqlServers = null;

            foreach (var row in rows)
            {
                // Entries are first joined into one ';'-separated string and split again at the
                // end, so a ';' inside a name would break it into extra entries.
                if (servers != null) servers += ";";

                // Column 0 is the server name and column 1 the instance name; for example
                // ("SRV1","SQLEXPRESS") gives "SRV1\SQLEXPRESS", while ("SRV2","") gives "SRV2".
                string sep = string.IsNullOrEmpty(row[1].ToString()) ? string.Empty : @"\";
                servers += $"{row[0]}{sep}{row[1]}";
            }

            if (servers != null) listOfSqlServers = servers.Split(";".ToCharArray());

            return listOfSqlServers;
        }

        /// <summary>
        /// Produces pTamanho alphanumeric characters from a cryptographic generator; zero gives an
        /// empty string, and a negative length throws when the array is allocated.
        /// </summary>
        public static string GerarSenha(int pTamanho)
        {
            var caracteres = new char[pTamanho];

            using (var random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < pTamanho; i++)
                {
                    // One candidate is drawn from each range: digits '0'–'9' (48–57), 'A'–'Z'
                    // (65–90) and 'a'–'z' (97–122); all three are drawn on every pass even though
                    // only one is used.
                    var valores = new[] { ProximoAleatorio(random, 48, 58), ProximoAleatorio(random, 65, 91), ProximoAleatorio(random, 97, 123) };
                    // A draw in [0,3) picks which candidate to keep, so each class is picked about
                    // one time in three whatever its size.
                    caracteres[i] = (char)valores[ProximoAleatorio(random, 0, 3)];
                }
            }

            return new string(caracteres);

        }

        /// <summary>
        /// Returns an integer in [minimo, maximo), with maximo excluded; maximo must be greater
        /// than minimo, or the modulus is zero or wraps around.
        /// </summary>
        private static int ProximoAleatorio(RandomNumberGenerator gerador, int minimo, int maximo)
        {
            var bytes = new byte[4];
            gerador.GetBytes(bytes);
            // Four random bytes form an unsigned value reduced modulo the width; for 65..91 the
            // width is 26, so a value of 1000 gives 65 + 1000 % 26 = 65 + 12 = 77, which is 'M'.
            return minimo + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(maximo - minimo));
        }

        public static string GetIpV4()
        {
            // Returns the first IPv4 address in the order the resolver lists them for the local
            // host name, or an empty string when there is none; GetIpV6 does the same for IPv6.
            IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress address in addresses)
                if (address.AddressFamily == AddressFamily.InterNetwork) return address.ToString();

            return string.Empty;
        }

        public static string GetIpV6()
        {
            IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress address in addresses)
                if (address.AddressFamily == AddressFamily.InterNetworkV6) return address.ToString();

            return string.Empty;
        }

        public static string GetFenteDexPwd()
        {
            // The result is the sum of the six digits of day, month and two-digit year, padded to
            // two digits, followed by the month (MM), year (yy) and day (dd) in that order, for
            // eight characters; the sum is at most 9+9+1+9+9+9, so it never needs more than two
            // digits.
            return Convert.ToString((Convert.ToInt32(DateTime.Now.ToString("dd")[0].ToString()) + Convert.ToInt32(DateTime.Now.ToString("dd")[1].ToString()) + Convert.ToInt32(DateTime.Now.Month.ToString().PadLeft(2, '0')[0].ToString()) + Convert.ToInt32(DateTime.Now.Month.ToString().PadLeft(2, '0')[1].ToString()) + Convert.ToInt32(DateTime.Now.ToString("yy")[0].ToString()) + Convert.ToInt32(DateTime.Now.ToString("yy")[1].ToString()))).PadLeft(2, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.ToString("yy") + DateTime.Now.ToString("dd");
        }

        /// <summary>
        /// The source is registered under logName only if it does not exist yet; entries go to
        /// whatever log the source is already registered to, so changing logName later has no
        /// effect for an existing source.
        /// </summary>
        public static void GravarLog(string message, EventLogEntryType type, string logName = "FenteDex - ADMIN", string source = "Padrão")
        {
            // Creating an event source needs administrative rights, so the first call for a new
            // source throws when run without them.
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, logName);

            EventLog.WriteEntry(source, message, type);
        }

        public static string VersionDotNet()
        {
            // Reads the Release value of the .NET Framework 4 "Full" setup key in the 32-bit
            // registry view; a missing key or value yields the "not detected" text.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    return ".NET Framework Version: " + CheckFor45PlusVersion((int)ndpKey.GetValue("Release")) + "";
                }
                else
                {
                    return ".NET Framework Version 4.5 or later is not detected.";
                }
            }
        }

        /// <summary>
        /// Builds a name such as "Windows 7 Service Pack 1" from Environment.OSVersion;
        /// combinations not matched below return an empty string with no "Windows" prefix.
        /// </summary>
        public static string VersionOS()
        {
            OperatingSystem osInfo = Environment.OSVersion;

            Version version = osInfo.Version;

            string operatingSystem = "";

            // The Win32Windows branch is chosen by minor version (0, 10, 90); the NT branch is
            // chosen by major version, with the minor version settling 5.x and 6.x.
            if (osInfo.Platform == PlatformID.Win32Windows)
            {
                switch (version.Minor)
                {
                    case 0:
                        operatingSystem = "95";
                        break;
                    case 10:
                        if (version.Revision.ToString() == "2222A")
                            operatingSystem = "98SE";
                        else
                            operatingSystem = "98";
                        break;
                    case 90:
                        operatingSystem = "Me";
                        break;
                }
            }
            else if (osInfo.Platform == PlatformID.Win32NT)
            {
                switch (version.Major)
                {
                    case 3:
                        operatingSystem = "NT 3.51";
                        break;
                    case 4:
                        operatingSystem = "NT 4.0";
                        break;
                    case 5:
                        {
                            if (version.Minor == 0) operatingSystem = "2000";
                            else operatingSystem = "XP";
                            break;
                        }

                    case 6:
                        if (version.Minor == 0)
                            operatingSystem = "Vista";
                        else if (version.Minor == 1)
                            operatingSystem = "7";
                        else if (version.Minor == 2)
                            operatingSystem = "8";
                        else
                            operatingSystem = "8.1";
                        break;
                    case 10:
                        operatingSystem = "10";
                        break;
                }
            }

            // The service pack text is appended only when non-empty, after a space.
            if (operatingSystem != "")
            {
                // Prepend "Windows" 
                operatingSystem = "Windows " + operatingSystem;

                // Add Service Pack (if any)

                if (osInfo.ServicePack != "")
                {
                    operatingSystem = operatingSystem
                        + " " + osInfo.ServicePack;
                }
            }
            return operatingSystem;
        }

        /// <summary>
        /// Returns the first item whose text starts with value, or null if none does; the
        /// comparison is case-sensitive.
        /// </summary>
        public static object ComboBox_StartWith(MultiColumnComboBox control, string value)
        {
            foreach (var item in control.Items)
            {
                // With a DataSource the text after the first '=' is used, so an item printing as
                // "Codigo = 15" is compared as "15"; text without '=' is used whole, since IndexOf
                // gives -1 and the substring starts at 0.
                var selectedValueObject = control.DataSource != null ? item.ToString().Substring(item.ToString().IndexOf("=") + 1).Trim() : item.ToString();

                if (selectedValueObject.StartsWith(value))
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Reads the public property named nameField from the selected item by reflection and
        /// converts it with Convert.ChangeType; with nothing selected it returns default(T).
        /// </summary>
        public static T ComboBox_GetValue<T>(MultiColumnComboBox control, string nameField)
        {
            if (control.SelectedItem != null)
            {
                // GetProperty returns null for an unknown name, so nameField must match an
                // existing public property exactly or the next line throws.
                PropertyInfo myPropInfo = control.SelectedItem.GetType().GetProperty(nameField);
                var myValue = myPropInfo.GetValue(control.SelectedItem, null);

                return (T)Convert.ChangeType(myValue, typeof(T));
            }

            return default(T);
        }

        /// <summary>
        /// A null value is ignored and the current selection is kept.
        /// </summary>
        public static void ComboBox_SetValue(MultiColumnComboBox control, object value)
        {
            if (value != null) control.SelectedValue = value;
        }

        /// <summary>
        /// Thresholds are checked from highest to lowest, so the first one reached wins; for
        /// example 461808 fails the 528040 test and returns "4.7.2", and anything below 378389 gets
        /// the fallback text.
        /// </summary>
        private static string CheckFor45PlusVersion(int releaseKey)
        {
            if (releaseKey >= 528040) return "4.8 or later";
            else if (releaseKey >= 461808) return "4.7.2";
            else if (releaseKey >= 461308) return "4.7.1";
            else if (releaseKey >= 460798) return "4.7";
            else if (releaseKey >= 394802) return "4.6.2";
            else if (releaseKey >= 394254) return "4.6.1";
            else if (releaseKey >= 393295) return "4.6";
            else if (releaseKey >= 379893) return "4.5.2";
            else if (releaseKey >= 378675) return "4.5.1";
            else if (releaseKey >= 378389) return "4.5";

            return "No 4.5 or later version detected";
        }
    }
}
