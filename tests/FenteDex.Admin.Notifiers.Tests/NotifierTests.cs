using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.Notifiers.Tests
{
    public class NotifierTests : IClassFixture<TechAdminDb>
    {
        static object Run(Service service, string step) =>
            typeof(Service).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);

        [Fact]
        public void A_queued_general_notification_goes_out_through_SMTP_and_leaves_the_queue()
        {
            using (var smtp = new SmtpStub())
            {
                using (var db = new DBModel_TechAdmin())
                {
                    db.T016_EmailsTitulos.Add(new T016_EmailsTitulos
                    {
                        T016_Date = DateTime.Now.AddMinutes(-5), T016_DataEnvio = DateTime.Now.AddMinutes(-1),
                        T016_EmailEmitente = "support@company.example", T016_EmailNomeDisplay = "FenteDex [ Suporte ]",
                        T016_EmailDestinatario = "gerente@posto.example", T016_EmailAssunto = "Atualização disponível",
                        T016_EmailCorpo = "<p>Nova versão liberada.</p>"
                    });
                    db.SaveChanges();
                }

                var service = new Service();
                // The sender accounts are fixed in SendEmail; its test view of them points the support account
                // at the stand-in, which offers STARTTLS with a self-signed certificate.
                var sendMail = (SendEmail)typeof(Service).GetField("sendMail", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
                var support = sendMail.Emails_Testes.Single(p => p.User == "support@company.example");
                support.Provedor_Smtp = "127.0.0.1";
                support.Provedor_Smtp_Port = smtp.Port;
                ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                try
                {
                    Run(service, "DoStepRequest_NotificacaoGerais");
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }

                var mail = File.ReadAllText(Directory.GetFiles(smtp.MailFolder).Single());
                Assert.Contains("X-Envelope-To: gerente@posto.example, support@company.example", mail);
                Assert.Contains("Nova vers", mail);
                using (var db = new DBModel_TechAdmin())
                    Assert.Empty(db.T016_EmailsTitulos);
            }
        }
    }
}
