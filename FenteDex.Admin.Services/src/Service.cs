/*
 * Runs as a Windows service that drives five periodic jobs on System.Timers timers built in the
 * constructor from loaded Settings: importing support sessions into the database, sending SMS
 * alerts inside configured daily time windows, sending queued marketing emails, sending queued
 * title notifications by email and SMS, and creating block-warning notifications once a day at
 * 18:00. The title notification and block-warning timers are always created and started. The other
 * three exist only when their settings flags are on, and a failure while building one turns its
 * flag off so that OnStart and OnStop skip it. Each handler opens its own DBModel_TechAdmin
 * context, logs under a per-job event source, and rewrites its timer's Interval to schedule the
 * next run.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceProcess;
using System.Timers;
using Newtonsoft.Json;
using FenteDex.Admin.ContextModel.Tech_Admin;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Framework;
using FenteDex.Admin.Framework.Library;
using FenteDex.Admin.Framework.LogMein;
using FenteDex.Admin.Services.Alerta_Plantão;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Admin.Transacoes.ContasAReceber;
using System.Data.Entity.Validation;

namespace FenteDex.Admin.Services
{
    public partial class Service : ServiceBase
    {
        #region Constantes

        /// <summary>
        /// Every job writes to this one event log, told apart by the per-job source names below.
        /// </summary>
        public const string LogName = "FenteDex";
        public const string SourceImport = "TechAdmin Sevices - Importação de Atendimentos";
        public const string SourceAlert = "TechAdmin Sevices - Notificação Atendimentos Plantão";
        public const string SourceEmail = "TechAdmin Sevices - Email Marketing";
        public const string SourceNotification = "TechAdmin Sevices - Notificação Titulos";
        public const string SourceAvisoBloqueio = "TechAdmin Sevices - Aviso Bloqueio";
        /// <summary>
        /// Body of the correction email sent to the finance address; OnNotificacaoTitulos_Exception
        /// fills {DadosMsg} and {CorpoMsg} first and {Mensagem} last, while sending.
        /// </summary>
        private const string ModelEmail = "<table style=\"font-family:Arial, Helvetica, sans-serif; font-size:14px;\">" +
                                         "<tr><td colspan=\"2\"><b>Notificação de Correção no TECH ADMIN:</b><br>{Mensagem}<br><br></td></tr>" +
                                         "<tr><td colspan=\"2\"><b>Valor Referência:</b><br>{DadosMsg}<br><br></td></tr>" +
                                         "<tr><td colspan=\"2\">{CorpoMsg}<br><br></td></tr>" +
                                          "</table>";

        /// <summary>
        /// HTML layout with the placeholders {MensagemAtualizacao}, {Mensagem}, {NomeFantasia},
        /// {Email}, {Telefones} and {Endereco}, which must be replaced before the text is sent.
        /// </summary>
        private const string ModelEmailAtraso = "<table style=\"font-family:Arial, Helvetica, sans-serif; font-size:14px;\">" +
                                         "<tr><td colspan=\"2\">{MensagemAtualizacao}" +
                                            "{Mensagem}<br><br>" +
                                         "</td></tr>" +
                                         "<tr><td colspan=\"2\"><hr style=\"border: 1px solid #EAEAEA\"/></td></tr>" +

                                         "<tr>" +
                                           "<td style=\"width:200px;\"><img src=\"http://www.fentedexnet.example/wp-content/uploads/2019/07/logo-1.png\"></td>" +
                                           "<td>" +
                                           "<p style=\"padding:0 0 5px 20px; margin:0; font-weight:bold; color:#084270;\">{NomeFantasia}</p>" +
                                           "<p style=\"padding:0 0 0 20px; margin:0; font-size:12px;\"><strong>Email: </strong>{Email}</p>" +
                                           "<p style=\"padding:0 0 0 20px; margin:0; font-size:12px;\"><strong>Telefones: </strong>{Telefones}</p>" +
                                           "<p style=\"padding:0 0 0 20px; margin:0; font-size:12px;\">{Endereco}</p>" +
                                           "<p style=\"padding:0 0 0 20px; margin:0; font-size:12px; font-weight:bold; color:#084270;\">www.fentedexnet.example</p>" +
                                           "</td>" +
                                         "</tr>" +
                                         "</table>";

        #endregion Constantes

        #region Atributos

        /// <summary>
        /// Daily time windows parsed from the JSON in Settings.Interval; assigned only when SMS
        /// alerts are enabled, so it stays null otherwise and OnTimeAlert is then never wired.
        /// </summary>
        private readonly List<Interval> _interval;
        private readonly Settings _settings;
        /// <summary>
        /// These three timers stay null when their feature flag is off or their setup failed, which
        /// is why every use of them is guarded by the matching settings flag.
        /// </summary>
        private readonly Timer _timerEnvioSms;
        private readonly Timer _timerImportAtendimentos;
        private readonly Timer _timerEmailMarketing;
        private readonly Timer _timerNotificacaoTitulos;

        private Timer _timerAvisoBloqueio;

        #endregion Atributos

        #region Construtor

        /// <summary>
        /// Inicializa uma nova instancia do <see cref="Service"/> classe.
        /// </summary>
        public Service()
        {
            // Settings must be loaded before any timer is built, because every initial interval
            // and every feature flag comes from them.
            InitializeComponent();
            _settings = new Settings();
            _settings.Load();

            //Envia as Notificações dos Titulos
            _timerNotificacaoTitulos = new Timer(_settings.EmailTempo * 60000)
            {
            };
            // EmailTempo is in minutes, so a value of 5 gives 300,000 ms. This timer is built
            // outside any try, so a zero or negative EmailTempo makes the Timer constructor throw
            // and the whole service fails to construct.
            _timerNotificacaoTitulos.Elapsed += OnNotificacaoTitulos; //Evento disparado pelo Timer
            Misc.GravarLog("Serviço inicializado com sucesso.", EventLogEntryType.Information, LogName, SourceNotification);

            //Notifica Avisos de Bloqueios
            _timerAvisoBloqueio = new Timer(30 * 1000) // Timer Inicial esta de 30 segundos e no evento ele incrementa o tempo;
            {
            };
            // The first tick comes 30 seconds after OnStart. OnAvisoBloqueio then sets the
            // interval to reach the next day's 18:00, so a service started at 10:00 does its first
            // real run about 32 hours later, not the same evening.
            _timerAvisoBloqueio.Elapsed += OnAvisoBloqueio; //Evento disparado pelo Timer
            Misc.GravarLog("Serviço inicializado com sucesso.", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);

            //Alerta
            if (_settings.SmsAtivo)
            {
                try
                {
                    // A null or empty setting makes the deserializer return null, and the fallback
                    // leaves an empty list, so no window ever matches. Malformed JSON throws and
                    // drops into the catch, which turns SMS alerts off.
                    _interval = JsonConvert.DeserializeObject<List<Interval>>(_settings.Interval ?? string.Empty) ?? new List<Interval>();
                    // Settings.Time is in seconds; a zero value makes the Timer constructor throw,
                    // which also disables the feature.
                    _timerEnvioSms = new Timer(_settings.Time * 1000)
                    {
                    };
                    _timerEnvioSms.Elapsed += OnTimeAlert; //Evento disparado pelo Timer

                    Misc.GravarLog("Serviço inicializado com sucesso.", EventLogEntryType.Information, LogName, SourceAlert);
                }
                catch (Exception e)
                {
                    // Turning the flag off keeps OnStart and OnStop away from a timer that may
                    // never have been assigned.
                    _settings.SmsAtivo = false;
                    Misc.GravarLog("Falha ao inicializar o serviço. \n" + e.Message, EventLogEntryType.Error, LogName, SourceAlert);
                }
            }

            //Importa Atendimentos
            if (_settings.AtendAtivo)
            {
                try
                {
                    // The target is always tomorrow at Agendamento hours past midnight. At 14:00
                    // with Agendamento 2 that is 02:00 next day, 12 hours away; with Agendamento
                    // 20 it is 30 hours away, because a later hour today is never picked.
                    var agendaNextExec = (DateTime.Now.AddDays(1).Date.AddHours(_settings.Agendamento) - DateTime.Now).Duration();

                    _timerImportAtendimentos = new Timer(agendaNextExec.TotalMilliseconds)
                    {
                    };
                    _timerImportAtendimentos.Elapsed += OnTimeImportAtend; //Evento disparado pelo Timer

                    // Days are printed apart because the hh format only shows the hours left over
                    // after whole days.
                    Misc.GravarLog($"Serviço inicializado com sucesso. \nExecução agendada para {DateTime.Now.Add(agendaNextExec)} daqui {agendaNextExec.Days + " dias e " + agendaNextExec.ToString(@"hh\:mm\:ss")}", EventLogEntryType.Information, LogName, SourceImport);
                }
                catch (Exception e)
                {
                    _settings.AtendAtivo = false;
                    Misc.GravarLog("Falha ao inicializar o serviço. \n" + e.Message, EventLogEntryType.Error, LogName, SourceImport);
                }
            }

            //Email Marketing
            if (_settings.EmailMarketing)
            {
                try
                {
                    // Uses the same EmailTempo minutes as the title notification timer, so both
                    // jobs tick at the same rate.
                    _timerEmailMarketing = new Timer(_settings.EmailTempo * 60000)
                    {
                    };
                    _timerEmailMarketing.Elapsed += OnEmailMarketing; //Evento disparado pelo Timer

                    Misc.GravarLog("Serviço inicializado com sucesso.", EventLogEntryType.Information, LogName, SourceEmail);
                }
                catch (Exception e)
                {
                    _settings.EmailMarketing = false;
                    Misc.GravarLog("Falha ao inicializar o serviço. \n" + e.Message, EventLogEntryType.Error, LogName, SourceEmail);
                }
            }
        }

        #endregion Construtor

        #region Métodos

        protected override void OnStart(string[] args)
        {
            // These two timers start whatever the flags say, and they do not count toward the
            // check below.
            _timerNotificacaoTitulos.Start();
            _timerAvisoBloqueio.Start();

            if (_settings.SmsAtivo)
                _timerEnvioSms.Start();

            if (_settings.AtendAtivo)
                _timerImportAtendimentos.Start();

            if (_settings.EmailMarketing)
                _timerEmailMarketing.Start();

            // When none of the three optional jobs is on, Stop ends the service and OnStop runs,
            // even though the two unconditional timers were just started.
            if (!_settings.SmsAtivo &&
                !_settings.AtendAtivo &&
                !_settings.EmailMarketing)
            {
                Misc.GravarLog("Não existem nenhum serviços ativo para ser executado, por favor ative ao menos um serviço nas configurações para que o serviço seja iniciado.",
                  EventLogEntryType.Warning, LogName, SourceAlert);

                Stop();
            }
        }

        /// <summary>
        /// Each optional timer is touched only when its flag is still true; a flag cleared after a
        /// failed setup means that timer was never built.
        /// </summary>
        protected override void 
            OnStop()
        {
            _timerNotificacaoTitulos.Stop();
            _timerNotificacaoTitulos.Elapsed -= OnNotificacaoTitulos; //Evento disparado pelo Timer
            _timerNotificacaoTitulos.Dispose();
            Misc.GravarLog("Serviço parado com sucesso [OnNotificacaoTitulos].", EventLogEntryType.Information, LogName, SourceNotification);

            _timerAvisoBloqueio.Stop();
            _timerAvisoBloqueio.Elapsed -= OnAvisoBloqueio; //Evento disparado pelo Timer
            _timerAvisoBloqueio.Dispose();
            Misc.GravarLog("Serviço parado com sucesso [OnAvisoBloqueio].", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);

            if (_settings.SmsAtivo)
            {
                _timerEnvioSms.Stop();
                _timerEnvioSms.Elapsed -= OnTimeAlert; //Evento disparado pelo Timer
                _timerEnvioSms.Dispose();
                Misc.GravarLog("Serviço parado com sucesso [OnTimeAlert].", EventLogEntryType.Information, LogName, SourceAlert);
            }

            if (_settings.EmailMarketing)
            {
                _timerEmailMarketing.Stop();
                _timerEmailMarketing.Elapsed -= OnEmailMarketing; //Evento disparado pelo Timer
                _timerEmailMarketing.Dispose();
                Misc.GravarLog("Serviço parado com sucesso [OnEmailMarketing].", EventLogEntryType.Information, LogName, SourceEmail);
            }

            if (_settings.AtendAtivo)
            {
                _timerImportAtendimentos.Stop();
                _timerImportAtendimentos.Elapsed -= OnTimeImportAtend; //Evento disparado pelo Timer
                _timerImportAtendimentos.Dispose();
                Misc.GravarLog("Serviço parado com sucesso [OnTimeImportAtend].", EventLogEntryType.Information, LogName, SourceImport);
            }
        }

        private void OnTimeImportAtend(object sender, ElapsedEventArgs args)
        {
            // Computed first so that every outcome except a lost connection keeps the regular
            // next-day schedule.
            double tempo = (DateTime.Now.AddDays(1).Date.AddHours(_settings.Agendamento) - DateTime.Now).TotalMilliseconds;

            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    // Three whole days up to yesterday's last millisecond: run on the 10th, it
                    // covers the 7th at 00:00 through the 9th at 23:59:59.999, so the windows of
                    // consecutive daily runs overlap.
                    var inicio = DateTime.Today.AddDays(-3);
                    var fim = DateTime.Today.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);

                    var atendimentos = LogMein.ImportConvert(inicio, fim, false); //Importa os dados do LogMeinRescue

                    db.T007_AtendimentosSuporte.AddRange(atendimentos);

                    // Rows are added and saved in one SaveChanges call, so a validation failure on
                    // any row leaves the whole batch unsaved and lands in the
                    // DbEntityValidationException handler.
                    db.SaveChanges();

                    Misc.GravarLog($"Foram importados {atendimentos.Count} atendimentos com sucesso!", EventLogEntryType.Information, LogName, SourceImport);
                }
            }
            catch (EndpointNotFoundException)
            {
                // Only an unreachable endpoint shortens the next attempt to ten minutes; the other
                // handlers keep the interval worked out at the top.
                tempo = TimeSpan.FromMinutes(10).TotalMilliseconds; //Diminui de 1 dia para 10 minutos caso o servidor do LogMein caia pegar mais rapido da proxima vez
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de suporte (LogMeinRescue)!", EventLogEntryType.Error, LogName, SourceImport);
            }
            catch (DbEntityValidationException e)
            {
                Misc.GravarLog(e.FullMessageEfValidate(), EventLogEntryType.Error, LogName, SourceImport);
            }
            catch (AggregateException e)
            {
                string sError = string.Empty;

                // Each inner failure is flattened with its full message and separated by a blank
                // line, so one log entry holds them all.
                foreach (Exception ex in e.InnerExceptions)
                {
                    sError += ex.FullMessage() + Environment.NewLine + Environment.NewLine;
                }

                Misc.GravarLog(sError, EventLogEntryType.Error, LogName, SourceImport);
            }
            catch (Exception exc)
            {
                Misc.GravarLog("Geral:" + exc.FullMessage(), EventLogEntryType.Error, LogName, SourceImport);
            }
            finally
            {
                // Setting Interval on a running timer restarts its countdown from the new value,
                // so this line decides when the next import happens.
                _timerImportAtendimentos.Interval = tempo;
            }
        }

        /// <summary>
        /// Executa o evento
        /// </summary>
        private void OnTimeAlert(object sender, ElapsedEventArgs args)
        {
            try
            {
                // Resetting each tick brings the timer back to the configured period after an
                // earlier failure switched it to ten minutes.
                _timerEnvioSms.Interval = _settings.Time * 1000; //Converte de segundos (Client) para millisegundos (Timer - Server)
                // Milliseconds are dropped, so the comparisons below are done at whole-second
                // precision.
                var now = TimeSpan.Parse($"{DateTime.Now.Hour}:{DateTime.Now.Minute}:{DateTime.Now.Second}");

                foreach (var intevalo in _interval)
                {
                    var intervalStart = TimeSpan.Parse($"{intevalo.Start.Hour}:{intevalo.Start.Minute}:{intevalo.Start.Second}");
                    var intervalEnd = TimeSpan.Parse($"{intevalo.End.Hour}:{intevalo.End.Minute}:{intevalo.End.Second}");

                    // A start later than the end means the window crosses midnight. For 22:00 to
                    // 06:00, 23:00 passes the first test and 05:00 passes the second.
                    if (intervalStart > intervalEnd)
                    {
                        // Both bounds are exclusive, and each matching window calls SendAlert, so
                        // overlapping windows send once per match in the same tick.
                        if (now > intervalStart || now < intervalEnd)
                            Sms.SendAlert(_settings, _timerEnvioSms);
                    }
                    else if (now > intervalStart && now < intervalEnd)
                        Sms.SendAlert(_settings, _timerEnvioSms);
                }
            }
            catch (EndpointNotFoundException)
            {
                // Every failure path switches the next attempt to ten minutes until a tick passes
                // the first statement of the try again.
                _timerEnvioSms.Interval = TimeSpan.FromMinutes(10).TotalMilliseconds;
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de suporte (LogMeinRescue)!", EventLogEntryType.Error, LogName, SourceAlert);
            }
            catch (System.Net.WebException)
            {
                _timerEnvioSms.Interval = TimeSpan.FromMinutes(10).TotalMilliseconds;
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de SMS (Zenvia)!", EventLogEntryType.Error, LogName, SourceAlert);
            }
            catch (Exception ex)
            {
                _timerEnvioSms.Interval = TimeSpan.FromMinutes(10).TotalMilliseconds;
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error, LogName, SourceAlert);
            }
        }

        private void OnEmailMarketing(object sender, ElapsedEventArgs args)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    // Only rows with neither a send date nor an error are pending, so a row leaves
                    // the queue after one attempt whether or not it succeeded; at most
                    // EmailQuantidade rows are taken per tick.
                    var buscaEmail = db.C032_MovimentoMarketing.Where(a => a.C032_DataEnvio == null && a.C032_Error == null).Take((int) _settings.EmailQuantidade);

                    // The query is deferred: Any runs it once here and the foreach below runs it
                    // again.
                    if (!buscaEmail.Any())
                        return;

                    foreach (var item in buscaEmail)
                        try
                        {
                            Misc.EnviaEmail(
                                "suporte@fentedexnet.example",
                                new List<string> {item.C032_Destinatario},
                                item.C031_MensagensMarketing.C031_Assunto,
                                item.C031_MensagensMarketing.C031_Corpo,
                                true,
                                new List<string>(),
                                MailPriority.Normal,
                                true,
                                item.C031_MensagensMarketing.C031_RespostaEmail,
                                item.C031_MensagensMarketing.C031_RemetenteNome
                            );
                            // The send date is set only after a send that did not throw; a failure
                            // stores the message in C032_Error instead, and the loop goes on with
                            // the next row.
                            item.C032_DataEnvio = DateTime.Now;
                        }
                        catch (Exception err)
                        {
                            item.C032_Error = err.Message;
                        }

                    // All send dates and errors of the batch are saved together, so a failure here
                    // loses the marks for mails already sent, and those rows stay pending for the
                    // next tick.
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Misc.GravarLog(e.FullMessage() + Environment.NewLine + e.StackTrace, EventLogEntryType.Error, LogName, SourceEmail);
            }
        }

        private void OnNotificacaoTitulos(object sender, ElapsedEventArgs args)
        {
            try
            {
                // Pausing the timer keeps ticks from overlapping when a batch takes longer than
                // EmailTempo; the finally block starts it again, including after the early return.
                _timerNotificacaoTitulos?.Stop();

                using (var db = new DBModel_TechAdmin())
                {
                    // Lista Todas as ações nos Titulos e envia de acordo com a Natureza definida
                    var buscaEmail = db.T016_EmailsTitulos.Where(w=> w.T016_DataEnvio <= DateTime.Now).OrderBy(a => a.T016_Date).Take((int)_settings.EmailQuantidade);

                    if (!buscaEmail.Any())
                        return;

                    foreach (var msg in buscaEmail)
                    {
                        // Several recipients are stored in one field separated by semicolons.
                        var msgEmails = msg.T016_EmailDestinatario?.Split(new [] {';'});
                        var Anexos = new Dictionary<string, byte[]>();

                        // Each attachment is added only when its bytes exist, under a fixed file
                        // name.
                        if (msg.T016_EmailAnexoAvisoBloqueio != null) Anexos.Add("AvisoDeBloqueio.pdf", msg.T016_EmailAnexoAvisoBloqueio);
                        if (msg.T016_EmailAnexoBoleto != null) Anexos.Add("Boleto.pdf", msg.T016_EmailAnexoBoleto);
                        if (msg.T016_EmailAnexoNFSe != null) Anexos.Add("DocumentoFiscal.pdf", msg.T016_EmailAnexoNFSe);
                        if (msg.T016_EmailAnexoFatura != null) Anexos.Add("Fatura.pdf", msg.T016_EmailAnexoFatura);

                        try
                        {
                            //Envia Email ao Cliente
                            if ((string.IsNullOrEmpty(msg.T016_EmailDestinatario)))
                                throw (new Exception("Cliente não possue nenhum email cadastrado!"));

                            // An empty recipient was already turned into an exception above, so
                            // msgEmails is not null when this line runs.
                            Misc.EnviaEmail(msg.T016_EmailEmitente, msgEmails.ToList(), msg.T016_EmailAssunto, msg.T016_EmailCorpo, true, Anexos, MailPriority.High, true, msg.T016_EmailEmitente, msg.T016_EmailNomeDisplay);
                        }
                        catch
                        {
                            // A failed email, including a missing recipient, sends a correction
                            // notice to finance instead of retrying.
                            OnNotificacaoTitulos_Exception(msg, true);
                        }

                        try
                        {
                            // SMS is sent only when sender, body and recipient are all filled;
                            // otherwise that row's SMS is skipped without any correction notice.
                            if (!String.IsNullOrEmpty(msg.T016_SMSEmitente) && !String.IsNullOrEmpty(msg.T016_SMSCorpo) && !String.IsNullOrEmpty(msg.T016_SMSDestinatario))
                                Misc.EnviaSMS(msg.T016_SMSEmitente, msg.T016_SMSCorpo, msg.T016_SMSDestinatario);
                        }
                        catch
                        {
                            OnNotificacaoTitulos_Exception(msg, false);
                        }
                        
                        // The row is removed whatever the outcome, so each queued notification
                        // gets exactly one attempt once SaveChanges succeeds.
                        db.T016_EmailsTitulos.Remove(msg);
                    }

                    // Removals become final only here. If a correction email itself throws, the
                    // outer catch skips this line and the whole batch stays queued for the next
                    // tick.
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Misc.GravarLog(e.FullMessage() + Environment.NewLine + e.StackTrace, EventLogEntryType.Error, LogName, SourceNotification);
            }
            finally
            {
                _timerNotificacaoTitulos?.Start();
            }
        }

        private void OnAvisoBloqueio(object sender, ElapsedEventArgs args)
        {
            try
            {
                // Only a tick that lands within the 18:00 minute does the work; any other tick
                // just logs and, in finally, reschedules for the next day's 18:00.
                if (DateTime.Now.Hour == 18 && DateTime.Now.Minute == 0) //Execução somente as 18:00;
                {
                    // The title notification job is paused while warnings are generated and
                    // restarted in finally.
                    _timerNotificacaoTitulos?.Stop();
                    Misc.GravarLog($"Execução em andamento: {DateTime.Now:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);

                    using (var db = new DBModel_TechAdmin())
                    {
                        // Takes the first company row and passes it to every notification created
                        // below.
                        var empresaPropria = db.C014_Empresa.FirstOrDefault();// Busca a Empresa mãe (proprie);

                        //Configurações iniciais
                        var DateNow = DateTime.Now.Date;
                        // DATEDIFF in days from today to the boleto due date equals -1 only when
                        // the due date is yesterday, so a Wednesday run selects unpaid monthly
                        // titles due on Tuesday. The query runs only at ToList below.
                        var buscaTitulos = db.T003_Titulos.Where(a => a.T003_DataHora_Pagamento == null && a.C012_PlanosDeContas.C012_PC == AdminDefault.C012_Mensalidades.C012_PC && SqlFunctions.DateDiff("DAY", DateNow, (DateTime)a.T003_DataVectoBoleto) == -1);

                        var dataAtual = DateTime.Now;

                        //Evita enviar email final de semana e segunda feira
                        var diasDaSemanaNaoUteis = new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Monday };

                        // Saturday, Sunday and Monday runs end here; the return still goes through
                        // finally, so the next day is scheduled.
                        if (diasDaSemanaNaoUteis.Contains(dataAtual.DayOfWeek))
                        {
                            Misc.GravarLog($"Não GERAR email final de semana e segunda [ {DateTime.Now:dd/MM/yyyy dddd} ] !", EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                            return;
                        }

                        //Evita enviar email em feriados
                        if (db.C037_Feriados.AsNoTracking().Any(a => a.C037_Data.Day == dataAtual.Day && a.C037_Data.Month == dataAtual.Month))
                        {
                            Misc.GravarLog($"Não GERAR email em feriado [ {DateTime.Now:dd/MM/yyyy dddd} ] !", EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                            return;
                        }

                        foreach (var vTitulo in buscaTitulos.ToList())
                        {
                            // Creates a block-warning notification for each selected title, using
                            // the AvisoDeBloqueio nature.
                            TitulosAdmin.Set_CreateNotification(vTitulo, empresaPropria, null, TitulosAdmin.EnumNatureza.AvisoDeBloqueio);

                            var clientePadrao = TitulosAdmin.Get_ClientePadrao(vTitulo);
                            var endPessoaSelecionado = TitulosAdmin.Get_EnderecoPadrao(clientePadrao);

                            Misc.GravarLog("*** Informações do Titulo (Notificação) ***" +
                                           "Fantasia: " + clientePadrao.C003_Nome +
                                           "\nRazão Social: " + clientePadrao.C003_RazaoSocial +
                                           $"\nCompetência: {vTitulo.T003_DataVectoBoleto:MM/yyyy}\n" +
                                           $"Data Vencimento: {vTitulo.T003_Data_Vencimento:dd/MM/yyyy}\n" +
                                           @"Valor: " + vTitulo.T003_ValorDocumento.FormatValue() +
                                           "\nCidade: " + endPessoaSelecionado?.C001_Municipios.C001_Nome +
                                           "\nEstado: " + endPessoaSelecionado?.C001_Municipios.S001_Sigla, EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                        }
                    }
                }
                else
                {
                    Misc.GravarLog($"Execução somente no proximo dia: {DateTime.Now:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);
                }
            }
            catch (Exception e)
            {
                Misc.GravarLog(e.FullMessage() + Environment.NewLine + e.StackTrace, EventLogEntryType.Error, LogName, SourceAvisoBloqueio);
            }
            finally
            {
                //Recalcula hora de execução para o dia seguinte as 18:00
                var dataAgora = DateTime.Now;
                // Always tomorrow at 18:00: a run at 18:00:05 gives an interval of about
                // 86,395,000 ms.
                var DataTrigger = new DateTime(dataAgora.Year, dataAgora.Month, dataAgora.Day, 18, 0, 0).AddDays(1);

                _timerAvisoBloqueio.Interval = GetMinutesFromSpecificDate(DataTrigger);

                Misc.GravarLog($"Proxima execução em: {DataTrigger:dd/MM/yyyy HH:mm:ss} Intervalo: {_timerAvisoBloqueio.Interval}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);

                // Called on every tick, including ticks outside 18:00, so the title notification
                // timer is started even if it was not paused.
                _timerNotificacaoTitulos?.Start();
            }
        }

        #region Exception

        /// <summary>
        /// IsEmail chooses whether the notice reports the email recipient and body or the SMS
        /// number and text; the placeholders are filled in place in a copy of ModelEmail.
        /// </summary>
        private void OnNotificacaoTitulos_Exception(T016_EmailsTitulos msg, bool IsEmail)
        {
            var bodyHTML = ModelEmail;
            string strNature;

            if (IsEmail)
            {
                strNature = "EMAIL";
                bodyHTML = bodyHTML.Replace("{DadosMsg}", string.IsNullOrEmpty(msg.T016_EmailDestinatario) ? "Sem email cadastrado!" : msg.T016_EmailDestinatario);
                // string.Replace with a null new value removes the placeholder, so a missing body
                // leaves that cell empty rather than failing.
                bodyHTML = bodyHTML.Replace("{CorpoMsg}", msg.T016_EmailCorpo);
            }
            else
            {
                strNature = "SMS";
                bodyHTML = bodyHTML.Replace("{DadosMsg}", string.IsNullOrEmpty(msg.T016_SMSDestinatario) ? "Sem numero celular SMS cadastrado!" : msg.T016_SMSDestinatario);
                bodyHTML = bodyHTML.Replace("{CorpoMsg}", msg.T016_SMSCorpo);
            }   

            // Called from inside a catch block, so if this send throws, the exception escapes to
            // the caller's outer handler and ends the batch.
            Misc.EnviaEmail("suporte@fentedexnet.example", new List<string> { "financeiro@fentedexnet.example" }, $"Correção de Notificação [{strNature}]!!!", bodyHTML.Replace("{Mensagem}", "Ao enviar " + strNature + " ao cliente ocorreu um erro, cheque os dados para correção!!!"), true, new List<string>(), MailPriority.High, true, null, $"Tech Admin [Correção {strNature}]");
        }

        #endregion Exception

        #region Calculator

        /// <summary>
        /// Returns the milliseconds left until the given moment, which is the unit Timer.Interval
        /// expects.
        /// </summary>
        private double GetMinutesFromSpecificDate(DateTime dataExecucao)
        {
            var milesecondsJobExecute = (dataExecucao- DateTime.Now).TotalMilliseconds;

            // A timer interval must be positive, so a moment already past is turned into a
            // one-minute delay of 60,000 ms.
            if (milesecondsJobExecute <= 0)
            {
                return TimeSpan.FromMinutes(1).TotalMilliseconds;
            }

            return milesecondsJobExecute;
        }

        #endregion Calculator

        #endregion Métodos
    }
}
