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
    public class NotifierTests : IClassFixture<ServiceDomain>
    {
        readonly ServiceDomain _service;
        public NotifierTests(ServiceDomain service) => _service = service;

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// Runs a step of a new service the given number of times in the service's domain. The sender accounts
        /// are fixed in SendEmail; its test view of them points the support account at the SMTP stand-in,
        /// which offers STARTTLS with a self-signed certificate.
        /// </summary>
        void RunStep(SmtpStub smtp, string step, int ticks)
        {
            _service.Domain.SetData("step", new object[] { smtp.Port, step, ticks });
            _service.Domain.DoCallBack(() =>
            {
                var args = (object[])AppDomain.CurrentDomain.GetData("step");
                var notifier = new Service();
                var support = Field<SendEmail>(notifier, "sendMail").Emails_Testes.Single(p => p.User == "support@company.example");
                support.Provedor_Smtp = "127.0.0.1";
                support.Provedor_Smtp_Port = (int)args[0];
                ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                for (var tick = 0; tick < (int)args[2]; tick++)
                    typeof(Service).GetMethod((string)args[1], BindingFlags.Instance | BindingFlags.NonPublic).Invoke(notifier, null);
            });
        }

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
                _service.Domain.DoCallBack(() =>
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
                    (object[])_service.Domain.GetData("loaded"));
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
                    // No recipient: nothing is sent and the row waits an hour.
                    db.T016_EmailsTitulos.Add(new T016_EmailsTitulos
                    {
                        T016_Date = DateTime.Now.AddMinutes(-4), T016_DataEnvio = DateTime.Now.AddMinutes(-1),
                        T016_EmailEmitente = "support@company.example", T016_EmailAssunto = "Sem destinatario"
                    });
                    db.SaveChanges();
                }

                // Two ticks: one row is taken per tick (EmailQuantidade defaults to 1).
                RunStep(smtp, "DoStepRequest_NotificacaoGerais", 2);

                var mail = File.ReadAllText(Directory.GetFiles(smtp.MailFolder).Single());
                Assert.Contains("X-Envelope-To: gerente@posto.example, support@company.example", mail);
                Assert.Contains("Atualizacao disponivel", mail);
                using (var db = new DBModel_TechAdmin())
                    Assert.InRange(db.T016_EmailsTitulos.Where(m => m.T003_ID == null).Single().T016_DataEnvio, DateTime.Now.AddMinutes(55), DateTime.Now.AddMinutes(61));
            }
        }

        [Fact]
        public void A_title_mail_the_finance_account_cannot_send_is_reported_to_finance_and_retried_an_hour_later()
        {
            // The finance account signs in to Gmail with a stored token; the sign-in stand-in refuses to
            // refresh it, so the mail fails and a correction notice goes out from the hosted account.
            var token = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gmailSmtp_0.json");
            File.WriteAllText(token, "{\"access_token\":\"expired\",\"refresh_token\":\"revoked\"}");
            try
            {
                using (var smtp = new SmtpStub())
                {
                    using (var db = new DBModel_TechAdmin())
                    {
                        var titulo = db.T003_Titulos.Add(new T003_Titulos
                        {
                            C012_PlanosDeContas = new C012_PlanosDeContas { C012_PC = "300.001.0001", C012_Descricao = "Mensalidades" },
                            T003_Tipo = "C", T003_HistoricoDeLancamento = "Mensalidade", T003_ValorDocumento = 150m,
                            T003_Data_Vencimento = new DateTime(2026, 12, 10), T003_DataVectoBoleto = new DateTime(2026, 12, 10),
                            T003_Data_Competencia = new DateTime(2026, 12, 1), T003_DataHora_Movimento = new DateTime(2026, 11, 20)
                        });
                        db.T016_EmailsTitulos.Add(new T016_EmailsTitulos
                        {
                            T003_Titulos = titulo, T016_Date = DateTime.Now.AddMinutes(-5), T016_DataEnvio = DateTime.Now.AddMinutes(-1),
                            T016_EmailDestinatario = "financeiro@posto.example", T016_EmailAssunto = "Boleto dezembro",
                            T016_EmailCorpo = "Segue o boleto."
                        });
                        db.SaveChanges();
                    }

                    RunStep(smtp, "DoStepRequest_NotificacaoTitulos", 1);

                    var mail = File.ReadAllText(Directory.GetFiles(smtp.MailFolder).Single());
                    Assert.Contains("X-Envelope-To: finance@company.example, support@company.example", mail);
                    using (var db = new DBModel_TechAdmin())
                        Assert.InRange(db.T016_EmailsTitulos.Where(m => m.T003_ID != null).Single().T016_DataEnvio, DateTime.Now.AddMinutes(55), DateTime.Now.AddMinutes(61));
                }
            }
            finally
            {
                File.Delete(token);
            }
        }
    }
}
