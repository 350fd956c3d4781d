using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.Notifiers.Tests
{
    public class NotifierTests : IClassFixture<ServiceDomain>
    {
        readonly ServiceDomain _service;
        public NotifierTests(ServiceDomain service) => _service = service;

        /// <summary>
        /// Reads a private instance field by name. A name that is not found makes GetField return
        /// null, and the GetValue call then throws.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// Runs a step of a new service the given number of times in the service's domain (its config points
        /// every sender account at the SMTP stand-in) and gives the mails that reached the stand-in.
        /// </summary>
        string[] RunStep(string step, int ticks)
        {
            // Old mails are removed so the returned array holds only what this run sent.
            foreach (var old in Directory.GetFiles(_service.Smtp.Folder)) File.Delete(old);
            // Passes the arguments as domain data, so the callback captures no locals. A captured
            // closure would have to be marshalled into the other domain.
            _service.Domain.SetData("step", new object[] { step, ticks });
            _service.Domain.DoCallBack(() =>
            {
                var args = (object[])AppDomain.CurrentDomain.GetData("step");
                // A new Service for each call, so its settings and state are loaded again in the
                // service domain.
                var notifier = new Service();
                for (var tick = 0; tick < (int)args[1]; tick++)
                    typeof(Service).GetMethod((string)args[0], BindingFlags.Instance | BindingFlags.NonPublic).Invoke(notifier, null);
            });
            return Directory.GetFiles(_service.Smtp.Folder).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void Settings_beside_the_exe_are_loaded_with_defaults_for_the_values_left_at_zero()
        {
            // The service's settings file is named after the first two parts of its assembly name.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenteDex.Admin.settings");
            // Time and EmailQuantidade are left at 0 to bring out their defaults. LogNode is not
            // in the file at all.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Settings><Time>0</Time>" +
                "<Interval>[{\"Start\":\"2024-01-01T22:00:00\",\"End\":\"2024-01-02T06:00:00\",\"Name\":\"Noite\"}]</Interval>" +
                "<Numeros>11999990000;11988880000</Numeros><TempoEspera>15</TempoEspera><SmsAtivo>true</SmsAtivo>" +
                "<Agendamento>7</Agendamento><EmailQuantidade>0</EmailQuantidade></Settings>");
            try
            {
                // The settings are read by a Service built in the service domain, so the file must
                // exist before this call.
                _service.Domain.DoCallBack(() =>
                {
                    var notifier = new Service();
                    var settings = Field<Settings>(notifier, "_settings");
                    var interval = Field<List<Interval>>(notifier, "_interval").Single();
                    // Only boxed values and strings are sent back, as one object array in domain
                    // data, because they can cross between the domains.
                    AppDomain.CurrentDomain.SetData("loaded", new object[]
                    {
                        settings.Time, settings.EmailQuantidade, settings.TempoEspera, settings.Numeros, settings.SmsAtivo,
                        settings.Agendamento, settings.LogNode, interval.Name, interval.Start.Hour, interval.End.Hour
                    });
                });
                // Time goes from 0 to 60 and EmailQuantidade from 0 to 1 as an unsigned value. The
                // other settings come through as written, Agendamento as a short. LogNode gets a
                // value that is not in the file, and the one interval keeps its name and its hours
                // 22 and 6.
                Assert.Equal(new object[] { 60, 1u, 15, "11999990000;11988880000", true, (short)7, 11847827, "Noite", 22, 6 },
                    (object[])_service.Domain.GetData("loaded"));
            }
            finally
            {
                // The file is deleted even on failure, so services built later do not load it.
                File.Delete(file);
            }
        }

        [Fact]
        public void A_queued_general_notification_goes_out_through_SMTP_and_leaves_the_queue()
        {
            using (var db = new DBModel_TechAdmin())
            {
                // Both rows are due, sent a minute ago. Neither is linked to a title, which makes
                // them general notifications.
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
            var mail = RunStep("DoStepRequest_NotificacaoGerais", 2).Single();
            // The envelope lists the recipient and also the sender address.
            Assert.Contains("X-Envelope-To: gerente@posto.example, support@company.example", mail);
            Assert.Contains("Atualizacao disponivel", mail);
            using (var db = new DBModel_TechAdmin())
            {
                // Only the row without a recipient is still there, and Single proves the sent row
                // left the queue.
                var waiting = db.T016_EmailsTitulos.Where(m => m.T003_ID == null).Single();
                // Its send time moved about an hour ahead. The range allows for the time between
                // the step and this check.
                Assert.InRange(waiting.T016_DataEnvio, DateTime.Now.AddMinutes(55), DateTime.Now.AddMinutes(61));
                // It is removed so the shared database holds no general rows for later runs.
                db.T016_EmailsTitulos.Remove(waiting);
                db.SaveChanges();
            }
        }

        [Fact]
        public void A_pending_marketing_mail_goes_out_from_the_sales_account_and_is_stamped_sent()
        {
            int c032;
            using (var db = new DBModel_TechAdmin())
            {
                // The list and message are created together with the movement row, in one
                // SaveChanges.
                var mensagem = db.C031_MensagensMarketing.Add(new C031_MensagensMarketing
                {
                    C029_ListasMarketing = new C029_ListasMarketing { C029_Nome = "Postos GO", C029_DataCriacao = DateTime.Now },
                    C031_Nome = "Promo", C031_Assunto = "Nova versao do BeltaDex", C031_RemetenteNome = "FenteDex Vendas",
                    C031_RemetenteEmail = "sales@company.example", C031_Corpo = "<p>Conheca a nova versao.</p>", C031_RespostaEmail = "sales@company.example"
                });
                // One movement row with no send date, for the step to pick up.
                var row = db.C032_MovimentoMarketing.Add(new C032_MovimentoMarketing
                {
                    C031_MensagensMarketing = mensagem, C032_Destinatario = "dono@posto.example", C032_DataCriacao = DateTime.Now
                });
                db.SaveChanges();
                // The id is kept so the row can be read back in a new context after the step.
                c032 = row.C032_ID;
            }

            var mail = RunStep("DoStepRequest_EmailMarketing", 1).Single();
            // Sent from the message's sales address, which is also the reply-to address and
            // appears among the envelope recipients.
            Assert.Contains("X-Envelope-From: sales@company.example", mail);
            Assert.Contains("X-Envelope-To: dono@posto.example, sales@company.example", mail);
            using (var db = new DBModel_TechAdmin())
            {
                var row = db.C032_MovimentoMarketing.Single(m => m.C032_ID == c032);
                // Marked as sent, with no error and a send date set.
                Assert.Null(row.C032_Error);
                Assert.NotNull(row.C032_DataEnvio);
            }
        }

        [Fact]
        public void A_title_mail_goes_out_from_the_finance_account_signed_in_with_its_token_and_leaves_the_queue()
        {
            // The finance account signs in with OAuth2: its stored refresh token gets a new access token from
            // the sign-in stand-in, and the mail goes to the SMTP server with it.
            var token = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gmailSmtp_0.json");
            // The stored token file has an access token marked expired and a refresh token, the
            // state the comment above describes.
            File.WriteAllText(token, "{\"access_token\":\"expired\",\"refresh_token\":\"finance-refresh\"}");
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    // Linking the mail row to a title makes it a title notification, so its
                    // T003_ID is not null.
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
                        T016_EmailCorpo = "Segue o boleto.", T016_EmailAnexoBoleto = new byte[] { 37, 80, 68, 70 }
                    });
                    db.SaveChanges();
                }

                var mail = RunStep("DoStepRequest_NotificacaoTitulos", 1).Single();
                // The finance account's own address is among the envelope recipients, beside the
                // customer's.
                Assert.Contains("X-Envelope-To: financeiro@posto.example, finance.mailer@gmail.com", mail);
                // The stored bytes go out as an attachment named Boleto.pdf.
                Assert.Contains("Boleto.pdf", mail);
                using (var db = new DBModel_TechAdmin())
                    Assert.False(db.T016_EmailsTitulos.Any(m => m.T003_ID != null));
            }
            finally
            {
                // The token file is removed even if an assert fails.
                File.Delete(token);
            }
        }
    
        [Fact]
        public void The_support_import_stores_the_sessions_LogMeIn_reports_for_the_last_three_days_with_chat_and_surveys()
        {
            // Times in Brasília time, in which the import asks for the report.
            var start = DateTime.Today.AddDays(-2).AddHours(9);
            // Times carry a fixed -03:00 offset. The second session has only a start and an id.
            var sessions = "[{" +
                $"\"StartTime\":\"{start:yyyy-MM-ddTHH:mm:ss'-03:00'}\",\"EndTime\":\"{start.AddMinutes(40):yyyy-MM-ddTHH:mm:ss'-03:00'}\"," +
                $"\"LastActionTime\":\"{start.AddMinutes(39):yyyy-MM-ddTHH:mm:ss'-03:00'}\",\"TechnicianName\":\"Ana\",\"TechnicianId\":7," +
                "\"SessionId\":9001,\"SessionType\":\"Mobile\",\"Status\":\"Closed by technician\",\"Nome\":\"Carlos\",\"Posto\":\"Posto Sol\"," +
                "\"CustomerIp\":\"10.0.0.5\",\"ConnectingTime\":\"00:00:10\",\"WaitingTime\":\"00:02:00\",\"TotalTime\":\"00:40:00\"," +
                "\"ActiveTime\":\"00:35:00\",\"WorkTime\":\"00:30:00\",\"HoldTime\":\"00:00:00\",\"TransferTime\":\"00:00:00\"," +
                "\"RebootingTime\":\"00:00:00\",\"ReconnectingTime\":\"00:00:00\",\"TechnicianEmail\":\"ana@company.example\"," +
                "\"Chat\":\"Carlos: a bomba 3 parou\",\"TechnicianSurvey\":{\"Situacao\":\"Resolvido\",\"MotivoChamado\":\"Bomba\"}}," +
                // Outside the three days: not imported.
                $"{{\"StartTime\":\"{DateTime.Today.AddDays(-5):yyyy-MM-ddTHH:mm:ss'-03:00'}\",\"SessionId\":9000}}]";
            using (var client = new System.Net.WebClient())
                client.UploadString($"http://127.0.0.1:{_service.LogMeIn.Port}/stub/sessions", sessions);

            // One tick of the import, run in the service domain.
            RunStep("DoStepRequest_ImportacaoAtendimento", 1);

            using (var db = new DBModel_TechAdmin())
            {
                // Single shows that only the recent session was stored. Include loads the
                // technician survey with it.
                var atendimento = db.T007_AtendimentosSuporte.Include("T012_TecnicoFeedBack").Single();
                // The start equals the Brasília wall-clock time from the report, with the offset
                // not applied. The row is marked as not a manual import.
                Assert.Equal(new object[] { 9001, start, "Ana", "Carlos: a bomba 3 parou", "Resolvido", false },
                    new object[] { atendimento.T007_SessaoID, atendimento.T007_DataInicio, atendimento.T007_TecnicoNome,
                        atendimento.T007_ClienteChat, atendimento.T012_TecnicoFeedBack.T012_Situacao, atendimento.T007_IsImportacaoManual });
            }
        }
    }
}
