using System;
using System.Collections.Generic;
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
        readonly TechAdminDb _db;
        public NotifierTests(TechAdminDb db) => _db = db;

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void Settings_beside_the_exe_are_loaded_with_defaults_for_the_values_left_at_zero()
        {
            // The service's settings file is named after the first two parts of its assembly name.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenteDex.Admin.settings");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Settings><Time>0</Time>" +
                "<Interval>[{\"Start\":\"2024-01-01T22:00:00\",\"End\":\"2024-01-02T06:00:00\",\"Name\":\"Noite\"}]</Interval>" +
                "<Numeros>11999990000;11988880000</Numeros><TempoEspera>15</TempoEspera><SmsAtivo>true</SmsAtivo>" +
                "<Agendamento>7</Agendamento><EmailQuantidade>0</EmailQuantidade></Settings>");
            try
            {
                using (var service = new ServiceDomain(_db.Server.Port))
                {
                    service.Domain.DoCallBack(() =>
                    {
                        var notifier = new Service();
                        var settings = Field<Settings>(notifier, "_settings");
                        var interval = Field<List<Interval>>(notifier, "_interval").Single();
                        AppDomain.CurrentDomain.SetData("loaded", new object[]
                        {
                            settings.Time, settings.EmailQuantidade, settings.TempoEspera, settings.Numeros, settings.SmsAtivo,
                            settings.Agendamento, settings.LogNode, interval.Name, interval.Start.Hour, interval.End.Hour
                        });
                    });
                    Assert.Equal(new object[] { 60, 1u, 15, "11999990000;11988880000", true, (short)7, 11847827, "Noite", 22, 6 },
                        (object[])service.Domain.GetData("loaded"));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void A_queued_general_notification_goes_out_through_SMTP_and_leaves_the_queue()
        {
            using (var smtp = new SmtpStub())
            using (var service = new ServiceDomain(_db.Server.Port))
            {
                using (var db = new DBModel_TechAdmin())
                {
                    db.T016_EmailsTitulos.Add(new T016_EmailsTitulos
                    {
                        T016_Date = DateTime.Now.AddMinutes(-5), T016_DataEnvio = DateTime.Now.AddMinutes(-1),
                        T016_EmailEmitente = "support@company.example", T016_EmailNomeDisplay = "FenteDex [ Suporte ]",
                        T016_EmailDestinatario = "gerente@posto.example", T016_EmailAssunto = "Atualizacao disponivel",
                        T016_EmailCorpo = "<p>Nova versao liberada.</p>"
                    });
                    db.SaveChanges();
                }

                service.Domain.SetData("smtpPort", smtp.Port);
                service.Domain.DoCallBack(() =>
                {
                    var notifier = new Service();
                    // The sender accounts are fixed in SendEmail; its test view of them points the support
                    // account at the stand-in, which offers STARTTLS with a self-signed certificate.
                    var support = Field<SendEmail>(notifier, "sendMail").Emails_Testes.Single(p => p.User == "support@company.example");
                    support.Provedor_Smtp = "127.0.0.1";
                    support.Provedor_Smtp_Port = (int)AppDomain.CurrentDomain.GetData("smtpPort");
                    ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                    typeof(Service).GetMethod("DoStepRequest_NotificacaoGerais", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(notifier, null);
                });

                var mail = File.ReadAllText(Directory.GetFiles(smtp.MailFolder).Single());
                Assert.Contains("X-Envelope-To: gerente@posto.example, support@company.example", mail);
                Assert.Contains("Atualizacao disponivel", mail);
                using (var db = new DBModel_TechAdmin())
                    Assert.Empty(db.T016_EmailsTitulos);
            }
        }
    }
}
