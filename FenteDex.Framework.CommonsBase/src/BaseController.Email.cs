using System.Linq;
using System.Net;
using System.Net.Mail;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseController
    {
        /// <summary>Name of the application shown in the messages of the services.</summary>
        public static string NameApp => FenteDex.Framework.InfraStandard.Commons.Constants.Constants.Const_NameApp;

        /// <summary>
        /// Sends an administrative e-mail through the SMTP server kept in S084 (Email_* keys of
        /// the back office), from the Email_Usuario account. emailTo (addresses separated by ';'
        /// or ',') defaults to the company's e-mail; emailCc is optional. Errors reach the caller.
        /// </summary>
        protected void SendEmail(enum_DFe_AdministrativeEmails eEmail, string body, string subject, string emailTo = "", string emailCc = "", bool isBodyHtml = true)
        {
            var server = GetSysConfig<string>(ConstS084_Field_Email_ServidorSmtp, string.Empty, enum_SysConfig.BeltaDex);
            var port = GetSysConfig<int>(ConstS084_Field_Email_Porta, string.Empty, enum_SysConfig.BeltaDex);
            var isSsl = GetSysConfig<bool>(ConstS084_Field_Email_IsConexaoSeguraSSL, string.Empty, enum_SysConfig.BeltaDex);
            var user = GetSysConfig<string>(ConstS084_Field_Email_Usuario, string.Empty, enum_SysConfig.BeltaDex);
            var password = GetSysConfig<string>(ConstS084_Field_Email_Senha, string.Empty, enum_SysConfig.BeltaDex);

            if (string.IsNullOrEmpty(emailTo))
                emailTo = GetEmpresa.EMail;

            using (var mail = new MailMessage { From = new MailAddress(user), Subject = subject, Body = body, IsBodyHtml = isBodyHtml })
            using (var smtp = new SmtpClient(server, port == 0 ? 25 : port) { EnableSsl = isSsl, Credentials = new NetworkCredential(user, password) })
            {
                foreach (var to in emailTo.Split(';', ',').Select(a => a.Trim()).Where(a => a.Length > 0))
                    mail.To.Add(to);
                foreach (var cc in (emailCc ?? string.Empty).Split(';', ',').Select(a => a.Trim()).Where(a => a.Length > 0))
                    mail.CC.Add(cc);
                smtp.Send(mail);
            }
        }
    }
}
