/*
 * Sends a notification e-mail after a database restore, or with an error text when file processing
 * fails, and logs each outcome to the Windows event log. SendMail reads the first S001_Parametros
 * row, stops early when that row is missing or there is no internet connection, and builds a
 * semicolon-joined recipient list from up to two configured addresses. SendMail_Do then splits
 * that list and sends one HTML message per address. For each send it reads the parameters row
 * again, placing its SMTP host, user, decrypted password and port into the mailSettings section
 * before creating the SmtpClient. Neither method lets an exception reach its caller.
 */
namespace FenteDex.Admin.BackupFunctions
{
    #region USING
    using System;
    using System.Linq;
    using System.Net.Configuration;
    using System.Net.Mail;
    using System.Web.Configuration;
    using FenteDex.Admin.ContextModel.Backup;
    using FenteDex.Framework.InfraStandard.Commons;
    using FenteDex.Framework.InfraStandard.Commons.Cryptography;
    using FenteDex.Framework.InfraStandard.Commons.Extensions;
    #endregion

    public class TreatmentsEmail
    {
        /// <summary>
        /// Envia mensagem pós-restauração do banco ou caso algum erro de processamento do arquivo
        /// </summary>
        /// <param name="dbName">nome do Banco de dados</param>
        /// <param name="errorMessage">Mensagem de erro do processamento do arquivo</param>
        public void SendMail(String dbName, String errorMessage = "")
        {
            // Any exception, including one from the database context, is logged here and
            // swallowed, so callers get no signal of failure.
            try
            {
                using (var db = new DBModel_Backup())
                {
                    // Verificar se é para enviar o email
                    var parametros = db.S001_Parametros.FirstOrDefault();

                    // Without a parameters row there is no sender or recipient to use, so an error
                    // is logged and nothing is sent.
                    if (parametros == null)
                    {
                        Events.EvtLog.WriteEntry(
                            "SendMail: parâmetros do sistema não configurados!",
                            System.Diagnostics.EventLogEntryType.Error);

                        return;
                    }

                    // The connection check runs before the send flag is read, so a missing
                    // connection is logged as a warning even when sending is turned off.
                    if (!WindowsApi.IsHasInternetConnection())
                    {
                        Events.EvtLog.WriteEntry("SendMail: sem conexão com a internet!",
                            System.Diagnostics.EventLogEntryType.Warning);

                        return;
                    }

                    // ReSharper disable once InvertIf
                    if (parametros.S001_Enviar_Email)
                    {
                        // Each address gets a trailing semicolon, for example "a@x;b@y;".
                        // SendMail_Do splits on ';' and skips the empty last piece. When both
                        // addresses are empty, nothing is sent and nothing is logged.
                        var recipient = "";

                        if (!String.IsNullOrEmpty(parametros.S001_Email_Destinatario1))
                        {
                            recipient = parametros.S001_Email_Destinatario1 + ";";
                        }

                        if (!String.IsNullOrEmpty(parametros.S001_Email_Destinatario2))
                        {
                            recipient += parametros.S001_Email_Destinatario2 + ";";
                        }

                        if (!String.IsNullOrEmpty(recipient))
                        {
                            // With no error text, the Aggregate runs over a single-element array
                            // and yields one line, "Database Restaurada: <dbName> - dd/MM/yyyy
                            // HH:mm:ss;\n", using local time. Otherwise errorMessage is sent
                            // exactly as given.
                            var message = String.IsNullOrEmpty(errorMessage) ?
                                    new[] { dbName }.Aggregate(String.Empty, (current, item) =>
                                        current + "Database Restaurada: " + item + " - " +
                                        DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ";\n")
                                    : errorMessage;

                            // A restore notice passes 3 and an error passes 1. The switch in
                            // SendMail_Do turns these into High and Normal.
                            int priority = ((String.IsNullOrEmpty(errorMessage)) ? 3 : 1);

                            // The sender address is the same S001_Usuario_Email value that
                            // SendMail_Do later uses as the SMTP user name.
                            if (SendMail_Do(recipient,
                                parametros.S001_Usuario_Email,
                                "CYBEVIA - Backup Restore",
                                message,
                                priority))
                            {
                                Events.EvtLog.WriteEntry(
                                    "SendMail: e-mail enviado com sucesso!",
                                    System.Diagnostics.EventLogEntryType.Information);
                            }
                            else
                            {
                                Events.EvtLog.WriteEntry("SendMail: " +
                                    "Falha ao enviar e-mail para " + recipient +
                                    ". Verifique as configurações de Firewall ou Roteador.",
                                    System.Diagnostics.EventLogEntryType.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry(
                    "SendMail: " + ex.FullMessage(false),
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private bool SendMail_Do(
            String recipient,
            String sender,
            String subject,
            String sendMessage,
            int priority)
        {
            try
            {
                // Addresses are not trimmed, so any spaces around a semicolon stay in the address
                // handed to MailMessage.
                var recipientsArray = recipient.Split(';');
                // Each recipient gets a separate message, so the footer can name only that
                // address. An exception on one recipient leaves the loop, and later recipients get
                // nothing.
                foreach (var item in recipientsArray)
                {
                    if (!String.IsNullOrEmpty(item))
                    {

                        // definir os dados princips do email
                        var message = new MailMessage(sender, item)
                        {
                            Subject = subject
                            ,
                        };

                        // Priority values other than 1, 2 or 3 leave the MailMessage default.
                        switch (priority)
                        {
                            case 1:
                                message.Priority = MailPriority.Normal;
                                break;
                            case 2:
                                message.Priority = MailPriority.Low;
                                break;
                            case 3:
                                message.Priority = MailPriority.High;
                                break;
                        }

                        // This HTML cell holds an inline base64 JPEG and is appended inside the
                        // footer after the notice text.
                        string imageB64 = "<td style=\"width: 200px; \"><img src=\"data:image/jpeg;base64,SIGNATURE_IMAGE_BASE64_PLACEHOLDER\"></td>";

                        message.IsBodyHtml = true;
                        // The subject is used both as the page title and as the heading. The
                        // current recipient is shown as a mailto link in the footer.
                        message.Body = @"<html><head><title>" + subject + "</title></head>" +
                                       @"<style>" +
                                       @"body {" +
                                       "font-family: \"Open Sans\", -apple-system, BlinkMacSystemFont, " +
                                       @"""Segoe UI"", Roboto, ""Helvetica Neue"", Arial, sans-serif;" +
                                       @"font-size: 1rem;" +
                                       @"line-height: 1.45;" +
                                       @"color: #000000;" +
                                       @"background-color: #ffffff;" +
                                       @"}" +
                                       @"</style>" +
                                       @"<body><h1>" + subject + @"</h1>" + sendMessage + @"<br></body>" +
                                       @"<footer><br><b>Este é um e-mail automático e não recebe respostas, foi enviado " +
                                       @"exclusivamente para o(s) endereço(s) a seguir: " +
                                       @"<a href = ""mailto: " + item + @""">" + item + @"</a>." +
                                       @"<br>A divulgação, distribuição ou reprodução de seu conteúdo é legalmente vedada." +
                                       @"<br>Caso a presente tenha sido recebida por equívoco, por favor, informe-nos." +
                                       @"<br>Se você tiver dúvidas e quiser entrar em contato conosco conforme contato a baixo." +
                                       @"<br>Como não podemos assegurar a legitimidade e integridade da informação contida nesta " +
                                       @"mensagem, as declarações feitas nela não obrigam a FenteDex." +
                                       @"<br>A FenteDex reporta-se ainda a suas regras sobre assinaturas autorizadas para " +
                                       @"fins de reconhecimento dos efeitos legais de declarações realizadas em seu nome." +
                                       @"<br>A empresa não aceita responsabilidade por danos causados por arquivos ou vírus transmitidos por esta mensagem." +
                                       @"<br><br></b>" +
                                       imageB64 +
                                       @"</footer></html>";
                        // ler as configurações de e-mail
                        var netSection = WebConfigurationManager.OpenWebConfiguration(null)
                           .GetSectionGroup("system.net/mailSettings") as MailSettingsSectionGroup;

                        // When the mailSettings section group cannot be read, this recipient is
                        // skipped without a log entry, and the method still returns true.
                        if (netSection != null)
                        {

                            // A new context is opened for each recipient, so the parameters row is
                            // read once per address.
                            using (var dbBackup = new DBModel_Backup())
                            {
                                var data = dbBackup.S001_Parametros.FirstOrDefault();
                                if (data is null)
                                {
                                    Events.EvtLog
                                        .WriteEntry("SendMail_Do: parâmetros de e-mail não localizados",
                                        System.Diagnostics.EventLogEntryType.Warning);
                                    // Skips only this recipient. The loop goes on, and the method
                                    // still returns true.
                                    continue;
                                }

                                // ignorar o web.config para pegar as configurações pela base de dados
                                // principalmente a senha criptografada
                                netSection.Smtp.Network.Host = data.S001_Host_Email;
                                // These database values replace whatever web.config holds for
                                // host, user and password.
                                netSection.Smtp.Network.UserName = data.S001_Usuario_Email;
                                // The stored password goes through Cripto.DoDecryption before it
                                // is used as the SMTP password.
                                netSection.Smtp.Network.Password = Cripto.DoDecryption(data.S001_Senha_Email);

                                // The port is replaced only when the column has a value. Otherwise
                                // the port already in the mail settings section stays.
                                if (data.S001_Porta_Email != null)
                                    netSection.Smtp.Network.Port = (int)data.S001_Porta_Email;
                                // The values are read back from the section just written, so the
                                // client uses the database settings.
                                var host = netSection.Smtp.Network.Host;
                                var password = netSection.Smtp.Network.Password;
                                var username = netSection.Smtp.Network.UserName;
                                var port = netSection.Smtp.Network.Port;
                                var smtpClient = new SmtpClient(host, port);

                                // A null column counts as false, both for SSL and for the
                                // authentication flag below.
                                smtpClient.EnableSsl = data.S001_SSL_Email != null && (bool)data.S001_SSL_Email;
                                smtpClient.UseDefaultCredentials = data.S001_Autentic_Email != null && (bool)data.S001_Autentic_Email;
                                var credentials = new System.Net.NetworkCredential(username, password);
                                // This is set after UseDefaultCredentials, and on SmtpClient both
                                // write the same credentials, so these explicit user and password
                                // credentials are what the client ends up with.
                                smtpClient.Credentials = credentials;

                                // enviar mensagem
                                smtpClient.Send(message);
                            }
                        }
                    }
                }

                // True is returned once the loop finishes, whether or not any address was actually
                // sent to.
                return true;
            }
            catch (Exception ex)
            {
                // The whole exception, including its stack trace, is logged, and false makes
                // SendMail log a firewall or router hint.
                Events.EvtLog.WriteEntry("SendMail_Do:" + ex, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }
    }
}
