/*
 * Runs as a Windows service whose one timer drives several recurring jobs: importing support
 * sessions into the database, SMS alerts inside configured time windows, queued marketing emails,
 * queued title notices by email and SMS, general queued emails, and a daily block-warning pass
 * over unpaid fees. Every tick enters DoStepRequest, which holds a lock so ticks never overlap,
 * then checks each job in a fixed order. The last-run time of each job lives in
 * MaintenceDateControl under its DateTimeMaintenance key; GetDateControl reads the time since
 * then, and SetDateControl restamps it after the job runs. The import and block-warning jobs also
 * keep a target time (DtAtendimentos, DtAvisoBloqueio) from GetNextDate, which moves to the next
 * day on success or ten minutes ahead on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using Newtonsoft.Json;
using FenteDex.Admin.ContextModel.TechAdmin;
using static FenteDex.Admin.FrameworkAdmin.AdminDefault;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.LogMein;
using FenteDex.Admin.Transacoes.ContasAReceber;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.datetime;


namespace FenteDex.Admin.Notifiers
{
    /// <summary>
    /// Settings and the SMS time windows are read once in the constructor, so changes to them take
    /// effect only when the service is restarted.
    /// </summary>
    public class Service : ServiceBase
    {
        #region Log
        /// <summary>
        /// Event log name shared by every job; each Source* constant below tags the entries of one
        /// job.
        /// </summary>
        public const string LogName = "TSADM - Notifier";
        public const string SourceImport = "Importação de Atendimentos";
        public const string SourceAlert = "Atendimentos Plantão";
        public const string SourceEmail = "Marketing";
        public const string SourceNotification = "Notificacoes";
        public const string SourceAvisoBloqueio = "Aviso Bloqueio";
        #endregion
        #region modelos

        /// <summary>
        /// HTML template for the error report sent by NotificacaoTitulos_Exception, which fills
        /// {DadosMsg}, {DadosException} and {CorpoMsg} first and {Mensagem} last, in the send call
        /// itself.
        /// </summary>
        private const string ModelEmail = "<table>" +
                                          "<tr>" +
                                          "<td colspan=\"2\"><b>Notificação de Correção no TECH ADMIN:</b><br>{Mensagem}<br><br></td>" +
                                          "</tr>" +
                                          "<tr>" +
                                          "<td colspan=\"2\"><b>Valor Referência:</b><br>{DadosMsg}<br><br></td>" +
                                          "</tr>" +
                                          "<tr>" +
                                          "<td colspan=\"2\"><b>Exceção:</b><br>{DadosException}<br><br></td>" +
                                          "</tr>" +
                                          "<tr>" +
                                          "<td colspan=\"2\">{CorpoMsg}<br><br></td>" +
                                          "</tr>" +
                                          "</table>";

        private const string ModelEmailAtraso = "<table><tr><td colspan=\"2\">{MensagemAtualizacao}" +
                                            "{Mensagem}" +
                                            "<br><br></td></tr></table>";


        #endregion


        #region interval
        /// <summary>
        /// Values are cast to int and used as the keys of MaintenceDateControl, one per scheduled
        /// job.
        /// </summary>
        private enum DateTimeMaintenance
        {
            ImportacaoAtendimento = 0,
            AtendimentoPlantao = 1,

            Marketing = 2,
            Titulos = 3,

            TitulosAviso = 4,

            NotificacoesGerais = 5
        }

        /// <summary>
        /// Time-of-day windows parsed from the JSON in _settings.Interval;
        /// DoStepRequest_AlertaPlantacaoSms sends an alert for each window that contains the
        /// current time.
        /// </summary>
        private readonly List<Interval> _interval;
        private readonly Settings _settings;
        protected Timer TimerTask;

        private Dictionary<int, DateTime> _MaintenceDateControl;
        /// <summary>
        /// Built lazily on first read with every job stamped "now", so a job with a threshold of N
        /// minutes first runs N minutes after that read. NotificacoesGerais is stamped 10 seconds
        /// ahead, which pushes its first run back by that amount compared with a plain "now" stamp.
        /// </summary>
        private Dictionary<int, DateTime> MaintenceDateControl
        {
            get => _MaintenceDateControl ?? (_MaintenceDateControl = new Dictionary<int, DateTime>
                {
                    { (int)DateTimeMaintenance.ImportacaoAtendimento, DateTime.Now.AddMinutes(0) },
                    { (int)DateTimeMaintenance.AtendimentoPlantao, DateTime.Now.AddMinutes(0) },
                    { (int)DateTimeMaintenance.Marketing, DateTime.Now.AddMinutes(0) },
                    { (int)DateTimeMaintenance.Titulos, DateTime.Now.AddMinutes(0) },
                    { (int)DateTimeMaintenance.TitulosAviso, DateTime.Now.AddMinutes(0) },
                    { (int)DateTimeMaintenance.NotificacoesGerais, DateTime.Now.AddSeconds(10) }
                });
            set => _MaintenceDateControl = value;
        }
        /// <summary>
        /// Target time of the next import; DoStepRequest compares against it and reassigns it after
        /// each attempt.
        /// </summary>
        private DateTime DtAtendimentos{get;set;}
        /// <summary>
        /// Target time of the next block-warning pass, at hour 18, handled the same way as
        /// DtAtendimentos.
        /// </summary>
        private DateTime DtAvisoBloqueio { get; set; }
        #endregion
        private IContainer components;
        /// <summary>
        /// One mail sender shared by every job; only one job runs at a time because all of them run
        /// inside the lock in DoStepRequest.
        /// </summary>
        private readonly SendEmail sendMail = new SendEmail();
        public Service()
        {
            InitializeComponent();
            _settings = new Settings();
            _settings.Load();
            // When Interval is null or empty, deserialization gives null and the window list
            // becomes empty, so no SMS alert is ever sent.
            _interval = JsonConvert.DeserializeObject<List<Interval>>(_settings.Interval ?? string.Empty) ?? new List<Interval>();

            // Agendamento is an hour of the day. Example: at 14:30 with Agendamento = 6, the first
            // import is set for 06:00 tomorrow.
            DtAtendimentos = GetNextDate(_settings.Agendamento);
            DtAvisoBloqueio = GetNextDate(18);

            Misc.GravarLog($"Execução da IMPORTAÇÃO em: {DtAtendimentos:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceImport);
            Misc.GravarLog($"Execução do AVISO BLOQUEIO em: {DtAvisoBloqueio:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);
            
        }

        /// <summary>
        /// Held by DoStepRequest for the length of a tick; a tick that cannot take it does nothing.
        /// </summary>
        protected object LockerTask = new object();

        /// <summary>
        /// Called by the Service Control Manager when the service starts; timer creation is kept in
        /// StartTask.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            StartTask();
        }

        protected override void OnStop()
        {
            StopTask();
        }

        #region TasksConfig

        /// <summary>
        /// Due time zero fires the first tick at once, then every 10 seconds. Timer callbacks run
        /// on thread-pool threads, so a slow tick can overlap the next one; the TryEnter in
        /// DoStepRequest stops the second tick from running jobs.
        /// </summary>
        public void StartTask()
        {
            TimerTask = new Timer(DoStepRequest, null, TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(10));
            Misc.GravarLog("Serviço iniciado com sucesso.", EventLogEntryType.Information, LogName, "Padrão");
        }

        /// <summary>
        /// Disposing the timer stops new ticks. It does not wait for a tick already in progress.
        /// </summary>
        public void StopTask()
        {
            TimerTask.Dispose();
            TimerTask = null;
            Misc.GravarLog("Serviço parado com sucesso.", EventLogEntryType.Information, LogName, "Padrão");
        }

        #endregion


        /// <summary>
        /// Each job is stamped after it finishes, so its interval counts from the end of the last
        /// run, not the start. All thresholds are checked against a 10-second tick, so a threshold
        /// finer than that has no extra effect.
        /// </summary>
        private void DoStepRequest(Object stateobj)
        {
            if (Monitor.TryEnter(LockerTask))
            {
                try
                {
                    // General notices run on every pass where at least 10 seconds have gone by
                    // since the last run.
                    if (GetDateControl((int)DateTimeMaintenance.NotificacoesGerais, DateInterval.Second, MaintenceDateControl) >= 10)
                    {
                        DoStepRequest_NotificacaoGerais();
                        SetDateControl((int)DateTimeMaintenance.NotificacoesGerais, MaintenceDateControl);
                    }

                    // The minutes since the last stamp must reach the minutes left before
                    // DtAtendimentos (at least 1). This can hold well before the target: stamped
                    // at 06:00 with the next target at 06:00 tomorrow, it holds from about 18:00.
                    // The hour test below is therefore what confines the run to the configured
                    // hour.
                    if (GetDateControl((int)DateTimeMaintenance.ImportacaoAtendimento, DateInterval.Minute, MaintenceDateControl) >= GetMinutesFromSpecificDate(DtAtendimentos))
                    {
                        // The import also has to be switched on. While the hour does not match,
                        // nothing is restamped, so the check is repeated on every tick.
                        if (DateTime.Now.Hour == _settings.Agendamento && _settings.AtendAtivo)
                        {
                            Misc.GravarLog($"Iniciando da IMPORTAÇÃO agendado as: {DtAtendimentos:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceImport);

                            if (DoStepRequest_ImportacaoAtendimento())
                            {
                                // On success the target moves to tomorrow. The restamp below makes
                                // the elapsed time zero against about 1440 minutes left, so no
                                // second run happens in the same hour.
                                DtAtendimentos = GetNextDate(_settings.Agendamento);
                                Misc.GravarLog($"Execução da IMPORTAÇÃO (OK).\nProxima execução em: {DtAtendimentos:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceImport);
                            }
                            else
                            {
                                // On failure, retry in ten minutes. If that retry falls after the
                                // configured hour ends, the hour test blocks it until the same
                                // hour the next day.
                                DtAtendimentos = DateTime.Now.AddMinutes(10);
                                Misc.GravarLog($"Execução da IMPORTAÇÃO (FALHA COMUNICAÇÃO INTERNET/SERVIDOR LOGMEIN).\nProxima execução em: {DtAtendimentos:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Warning, LogName, SourceImport);
                            }


                            SetDateControl((int)DateTimeMaintenance.ImportacaoAtendimento, MaintenceDateControl);
                        }
                    }

                    // _settings.Time is in seconds, and the check also requires SMS to be switched
                    // on.
                    if (GetDateControl((int)DateTimeMaintenance.AtendimentoPlantao, DateInterval.Second, MaintenceDateControl) >= _settings.Time && _settings.SmsAtivo)
                    {
                        DoStepRequest_AlertaPlantacaoSms();
                        SetDateControl((int)DateTimeMaintenance.AtendimentoPlantao, MaintenceDateControl);
                    }

                    // Marketing and title notices share the EmailTempo threshold in minutes; only
                    // marketing also needs its flag.
                    if (GetDateControl((int)DateTimeMaintenance.Marketing, DateInterval.Minute, MaintenceDateControl) >= _settings.EmailTempo && _settings.EmailMarketing)
                    {
                        DoStepRequest_EmailMarketing();
                        SetDateControl((int)DateTimeMaintenance.Marketing, MaintenceDateControl);
                    }

                    if (GetDateControl((int)DateTimeMaintenance.Titulos, DateInterval.Minute, MaintenceDateControl) >= _settings.EmailTempo)
                    {
                        DoStepRequest_NotificacaoTitulos();
                        SetDateControl((int)DateTimeMaintenance.Titulos, MaintenceDateControl);
                    }

                    // Same scheme as the import, with the run hour fixed at 18 and the retry in
                    // ten minutes.
                    if (GetDateControl((int)DateTimeMaintenance.TitulosAviso,DateInterval.Minute,MaintenceDateControl) >= GetMinutesFromSpecificDate(DtAvisoBloqueio))
                    {
                        if(DateTime.Now.Hour == 18)
                        {
                            Misc.GravarLog($"Iniciando AVISO BLOQUEIO agendado as: {DtAvisoBloqueio:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);
                            if (DoStepRequest_AvisoBloqueio())
                            {
                                DtAvisoBloqueio = GetNextDate(18);
                                Misc.GravarLog($"Execução do AVISO BLOQUEIO (OK).\nProxima execução em: {DtAvisoBloqueio:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);
                            }
                            else
                            {
                                DtAvisoBloqueio = DateTime.Now.AddMinutes(10);
                                Misc.GravarLog($"Execução do AVISO BLOQUEIO (COM FALHA).\nProxima execução em: {DtAvisoBloqueio:dd/MM/yyyy HH:mm:ss}", EventLogEntryType.Warning, LogName, SourceImport);
                            }

                          SetDateControl((int)DateTimeMaintenance.TitulosAviso, MaintenceDateControl);
                        }
                    }                  

                    return;
                }
                catch
                {
                    // An exception here ends the tick, so the jobs after the one that threw wait
                    // for the next tick; the finally block still releases the lock.
                    return;
                }
                finally
                {
                    Monitor.Exit(LockerTask);
                }
            }
        }

        /// <summary>
        /// Fetches sessions for the three days before today and adds them to T007. Returns false
        /// only when the endpoint cannot be reached, which makes the caller retry in ten minutes.
        /// Any other exception is logged, and the method still returns true, so the schedule moves
        /// on to the next day.
        /// </summary>
        private bool DoStepRequest_ImportacaoAtendimento()
        {
            try
            {
                using (var conn = new DBModel_TechAdmin())
                {
                    // Example: on the 10th the window is from 00:00 on the 7th to 23:59:59.999 on
                    // the 9th, with today left out.
                    var dtStart = DateTime.Today.AddDays(-3);
                    var dtEnd = DateTime.Today.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59)
                        .AddMilliseconds(999);
                    var atendimentos = LogMein.ImportConvert(dtStart, dtEnd, false);

                    conn.T007_AtendimentosSuporte.AddRange(atendimentos);
                    // A single SaveChanges writes the whole batch.
                    conn.SaveChanges();

                    Misc.GravarLog($"Foram importados {atendimentos.Count} atendimentos com sucesso!", EventLogEntryType.Information, LogName, SourceImport);
                }
            }
            catch (EndpointNotFoundException)
            {
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de suporte (LogMeinRescue)!", EventLogEntryType.Error, LogName, SourceImport);
                return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                Misc.GravarLog(ex.FullMessage(), EventLogEntryType.Error, LogName, SourceImport);
            }
            catch (AggregateException ex)
            {
                Misc.GravarLog(ex.FullMessage(), EventLogEntryType.Error, LogName, SourceImport);
            }
            catch (Exception ex)
            {
                Misc.GravarLog("Geral:" + ex.FullMessage(),
                    EventLogEntryType.Error, LogName, SourceImport);
            }
            return true;
        }

        /// <summary>
        /// Sends one alert for each window that contains the current time, so overlapping windows
        /// give more than one alert on a single pass. Both window bounds are excluded.
        /// </summary>
        private void DoStepRequest_AlertaPlantacaoSms()
        {
            try
            {
                // Builds the current time of day as a TimeSpan, dropping the date and
                // milliseconds, so it can be compared with the window bounds.
                var horaAtual = TimeSpan.Parse($"{DateTime.Now.Hour}:{DateTime.Now.Minute}:{DateTime.Now.Second}");

                foreach (var intervalo in _interval)
                {
                    var inicio = TimeSpan.Parse($"{intervalo.Start.Hour}:{intervalo.Start.Minute}:{intervalo.Start.Second}");
                    var fim = TimeSpan.Parse($"{intervalo.End.Hour}:{intervalo.End.Minute}:{intervalo.End.Second}");

                    // A start later than the end means the window crosses midnight. For example,
                    // with 22:00–06:00, both 23:00 and 05:00 match but 12:00 does not.
                    if (inicio > fim)
                    {
                        if (!(horaAtual > inicio || horaAtual < fim)) continue;
                        Alerta_Plantão.Sms.SendAlert(_settings);
                    }
                    else
                    {
                        if (!(horaAtual > inicio && horaAtual < fim)) continue;
                        Alerta_Plantão.Sms.SendAlert(_settings);
                    }
                }
            }
            catch (EndpointNotFoundException)
            {
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de suporte (LogMeinRescue)!", EventLogEntryType.Error, LogName, SourceAlert);
            }
            catch (System.Net.WebException)
            {
                Misc.GravarLog("Não foi possível se conectar ao provedor de serviço de SMS (Zenvia)!", EventLogEntryType.Error, LogName, SourceAlert);
            }
            catch (Exception ex)
            {
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error, LogName, SourceAlert);
            }
        }

        /// <summary>
        /// Sends queued marketing emails that have neither a send date nor an error. A sent row
        /// gets a send date and a failed row gets the error text, so both drop out of later
        /// queries. Changes from the batch are written by one SaveChanges at the end.
        /// </summary>
        private void DoStepRequest_EmailMarketing()
        {
            try
            {
                using (var cont = new DBModel_TechAdmin())
                {
                    
                    // Every pending row is read into memory before the batch is cut, and no order
                    // is set, so the order of the batch depends on the database.
                    var msgs = cont
                        .C032_MovimentoMarketing
                        .Where(a => a.C032_DataEnvio == null && a.C032_Error == null)
                        .ToList();

                    if (!msgs.Any())
                        return;

                    // EmailQuantidade caps how many emails go out per run.
                    msgs = msgs
                        .Take((int) _settings.EmailQuantidade)
                        .ToList();

                    foreach (var msg in msgs)
                    {
                        try
                        {
                            sendMail.SendMail(SendEmail.EmitenteEmail.Marketing,
                                new List<string>
                                {
                                    msg.C032_Destinatario
                                }, msg.C031_MensagensMarketing.C031_Assunto, msg.C031_MensagensMarketing.C031_Corpo,
                                true,
                                new List<string>(),
                                MailPriority.Normal, true, msg.C031_MensagensMarketing.C031_RespostaEmail,
                                msg.C031_MensagensMarketing.C031_RemetenteNome, null);

                            msg.C032_DataEnvio = DateTime.Now;
                        }
                        catch (Exception ex)
                        {
                            msg.C032_Error = ex.Message;
                        }
                    }

                    cont.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error,
                    LogName, SourceEmail);
            }
        }

        /// <summary>
        /// Handles queued rows linked to a title (T003_ID set) whose send time has come, oldest
        /// T016_Date first, up to EmailQuantidade per run. A row whose email goes out is deleted. A
        /// row whose email fails has its send time moved one hour past the start of its attempt and
        /// is tried again then. SMS results have no effect on this outcome.
        /// </summary>
        private void DoStepRequest_NotificacaoTitulos()
        {
            try
            {
                using (var cont = new DBModel_TechAdmin())
                {
                    var msgs = cont
                        .T016_EmailsTitulos.OrderBy(a => a.T016_Date)
                        .Where(w => w.T016_DataEnvio <= DateTime.Now && w.T003_ID != null)
                        .Take((int) _settings.EmailQuantidade)
                        .ToList();

                    if (msgs.Any())
                        foreach (var msg in msgs)
                        {
                            var anexos = new Dictionary<string, byte[]>();
                            var dateTimeCron = DateTime.Now;

                            var ok = true;

                            #region anexos

                            // Only the documents the row holds are attached, each under a fixed
                            // file name.
                            if (msg.T016_EmailAnexoAvisoBloqueio != null)
                                anexos.Add("AvisoDeBloqueio.pdf", msg.T016_EmailAnexoAvisoBloqueio);
                            if (msg.T016_EmailAnexoBoleto != null)
                                anexos.Add("Boleto.pdf", msg.T016_EmailAnexoBoleto);
                            if (msg.T016_EmailAnexoNFSe != null)
                                anexos.Add("DocumentoFiscal.pdf", msg.T016_EmailAnexoNFSe);
                            if (msg.T016_EmailAnexoFatura != null)
                                anexos.Add("Fatura.pdf", msg.T016_EmailAnexoFatura);

                            #endregion


                            try
                            {
                                // With no recipient on the row, the client's email is looked up
                                // through the title-client link and written back to the row. If
                                // the row is not deleted, SaveChanges stores that address.
                                if (string.IsNullOrEmpty(msg.T016_EmailDestinatario))
                                {
                                    var tranTitulo = cont.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.T003_ID == msg.T003_ID);
                                    if (tranTitulo == null)
                                    {
                                        ok = true;
                                    }
                                    else
                                    {
                                        var cliente = cont.C003_EntidadesDeRelacionamentos.FirstOrDefault(a => a.C003_ID == tranTitulo.C003_ID);
                                        if (string.IsNullOrEmpty(cliente.C003_EMail))
                                            throw new Exception("Cliente [" + cliente.C003_CNPJ_CPF + " - " +
                                                                cliente.C003_RazaoSocial + "] não possue nenhum email cadastrado!");
                                        msg.T016_EmailDestinatario = cliente.C003_EMail;
                                    }
                                }

                                // Recipients may hold several addresses separated by ';'. For
                                // example, "a@x;b@y" sends to two addresses.
                                sendMail.SendMail(SendEmail.EmitenteEmail.Financeiro,
                                    msg.T016_EmailDestinatario.Split(';').ToList(),
                                    msg.T016_EmailAssunto, msg.T016_EmailCorpo, true, null, MailPriority.High,
                                    true, msg.T016_EmailEmitente, msg.T016_EmailNomeDisplay, anexos);
                            }
                            catch (Exception ex)
                            {
                                ok = false;
                                // Reports the failure by email to the hidden-copy address, using
                                // the email data of the row.
                                NotificacaoTitulos_Exception(msg, true, ex);
                            }

                            // Sms
                            try
                            {
                                // The SMS goes out only when sender, body and number are all
                                // filled in. A failure is logged and reported but does not change
                                // ok.
                                if (!string.IsNullOrEmpty(msg.T016_SMSEmitente) && !string.IsNullOrEmpty(msg.T016_SMSCorpo) &&
                                    !string.IsNullOrEmpty(msg.T016_SMSDestinatario))
                                    Misc.EnviaSMS(msg.T016_SMSEmitente, msg.T016_SMSDestinatario, msg.T016_SMSCorpo);
                            }
                            catch (Exception ex)
                            {
                                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error,
                                    LogName, SourceNotification);
                                NotificacaoTitulos_Exception(msg, false, ex);
                            }


                            if (ok)
                                cont.T016_EmailsTitulos.Remove(msg);
                            else
                                msg.T016_DataEnvio = dateTimeCron.AddHours(1);
                        }

                    cont.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error, LogName, SourceNotification);
            }
        }

        /**
         * Notificação de Titulos Não Pagos (Aviso)
         * 
         */
        private bool DoStepRequest_AvisoBloqueio()
        {
            try
            {
                // Returns true whenever no exception occurs, including on skipped days and days
                // with no titles, so the caller moves the next run to 18:00 tomorrow. Only an
                // exception returns false, which makes the caller retry in ten minutes.
                using (var cont = new DBModel_TechAdmin())
                {
                    // The first company row is passed to each notification the pass creates.
                    var empresa = cont.C014_Empresa.FirstOrDefault();
                    DateTime DateNow = DateTime.Now.Date;

                    // Check days that were skipped before today (Saturday, Sunday, Monday or
                    // holiday) hand their due dates on to this run.
                    var diasAtras = 1;
                    // Example: a Tuesday run finds Monday, Sunday and Saturday skipped and stops
                    // at Friday with diasAtras = 4, so it covers titles due Friday to Monday.
                    // Holidays match on day and month only, so a date in any year counts. Each
                    // loop step runs one holiday query.
                    var diaSemAviso = DateNow.AddDays(-diasAtras);
                    while (new[] { DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Monday }.Contains(diaSemAviso.DayOfWeek) ||
                           cont.C037_Feriados.Any(a => (a.C037_Data.Day == diaSemAviso.Day) && (a.C037_Data.Month == diaSemAviso.Month)))
                        diaSemAviso = DateNow.AddDays(-++diasAtras);

                    // Unpaid monthly-fee titles whose boleto fell due yesterday, or on a day whose
                    // check was skipped since the last run day. DateDiff from today to the due
                    // date lies between -diasAtras and -1.
                    var titulosParaInadiencia =
                        cont.T003_Titulos
                            .Where(
                                a =>
                                    a.T003_ID != null &&
                                    a.T003_DataHora_Pagamento == null &&
                                    a.C012_PlanosDeContas.C012_PC == C012_Mensalidades.C012_PC &&
                                    SqlFunctions.DateDiff("DAY", DateNow, a.T003_DataVectoBoleto) >= -diasAtras &&
                                    SqlFunctions.DateDiff("DAY", DateNow, a.T003_DataVectoBoleto) <= -1);
                    // dataAtual keeps the time of day as well, while DateNow above was cut to
                    // midnight. Only the weekday and day/month of dataAtual are used.
                    DateTime dataAtual = DateTime.Now;

                    // This only logs a warning; the pass goes on to the day checks below.
                    if (!titulosParaInadiencia.Any())
                        Misc.GravarLog("Sem TITULOS a serem avisados sobre BLOQUEIO!", EventLogEntryType.Warning, LogName,
                            SourceAvisoBloqueio);

                    // Saturday, Sunday, Monday and holidays create no notices. The walk-back above
                    // moves their due dates to the next run day that is not skipped.
                    if (new[] { DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Monday }.Contains(dataAtual.DayOfWeek))
                        Misc.GravarLog($"Não GERAR EMAIL DE AVISO DE BLOQUEIO email final de semana e segunda [ {DateTime.Now:dd/MM/yyyy dddd} ] !", EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                    else if (cont.C037_Feriados.Any(a => (a.C037_Data.Day == dataAtual.Day) && (a.C037_Data.Month == dataAtual.Month)))
                        Misc.GravarLog($"Não GERAR EMAIL DE AVISO DE BLOQUEIO em feriado [ {DateTime.Now:dd/MM/yyyy dddd} ] !", EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                    else
                    {
                        // titulosParaInadiencia is still a query, so Any, Count and ToList each
                        // send a separate request to the database.
                        Misc.GravarLog($"Execução em andamento: {DateTime.Now:dd/MM/yyyy HH:mm:ss}, com: {titulosParaInadiencia.Count()} a serem AVISADOS.", EventLogEntryType.Information, LogName, SourceAvisoBloqueio);
                        foreach (var titulo in titulosParaInadiencia.ToList())
                        {
                            // One block-warning notification is created per title, then the client
                            // and title details are written to the event log.
                            TitulosAdmin.Set_CreateNotification(titulo, empresa, null,
                                TitulosAdmin.EnumNatureza.EMAIL_AVISO_BLOQUEIO);
                            var cliente = TitulosAdmin.Get_ClientePadrao(titulo);
                            Misc.GravarLog(
                                "*** Informações do Titulo (Notificação) ***" + "\nFantasia: " + cliente.C003_Nome + "\nRazão Social: " + cliente.C003_RazaoSocial +
                                "\n" + $"Data Competência: {titulo.T003_Data_Competencia:MM/yyyy}\n" +
                                $"Data Inadimplencia: {titulo.T003_Data_Vencimento:dd/MM/yyyy}\n" +
                                $"Data Vencimento Boleto: {titulo.T003_DataVectoBoleto:dd/MM/yyyy}\n" +
                                $"Valor: {titulo.T003_ValorDocumento.FormatValue()}" +
                                $"\nCidade: {TitulosAdmin.Get_EnderecoPadrao(cliente)?.C001_Municipios.C001_Nome}" +
                                $"\nEstado: {TitulosAdmin.Get_EnderecoPadrao(cliente)?.C001_Municipios.S001_Sigla}",
                               EventLogEntryType.Warning, LogName, SourceAvisoBloqueio);
                        }

                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error,
                    LogName, SourceAvisoBloqueio);
                return false;
            }
        }

        /// <summary>
        /// Sends queued rows not linked to a title (T003_ID null), so these rows and those in
        /// DoStepRequest_NotificacaoTitulos never overlap. The sender is chosen from the row's
        /// sender address. A row that is sent is deleted. A row that fails, including one with no
        /// recipient, is logged and retried one hour later; no error report is sent.
        /// </summary>
        private void DoStepRequest_NotificacaoGerais()
        {
            try
            {
                using (var cont = new DBModel_TechAdmin())
                {
                    var msgs = cont
                        .T016_EmailsTitulos.OrderBy(a => a.T016_Date)
                        .Where(w => w.T016_DataEnvio <= DateTime.Now && w.T003_ID == null)
                        .Take((int) _settings.EmailQuantidade)
                        .ToList();

                    if (msgs.Any())
                        foreach (var msg in msgs)
                        {
                            // Null when the recipient is null. The empty-recipient check below
                            // throws before ToList is reached, so the null is never used.
                            var emailReceiver = msg.T016_EmailDestinatario?.Split(';');

                            // Always empty: general notices are sent with no attachments.
                            var anexos = new Dictionary<string, byte[]>();
                            var dateTimeCron = DateTime.Now;

                            try
                            {
                                if (string.IsNullOrEmpty(msg.T016_EmailDestinatario))
                                    throw new Exception($"Cliente não possue nenhum email cadastrado!");


                                sendMail.SendMail(sendMail.GetIdEmitenteFromEmail(msg.T016_EmailEmitente),
                                    emailReceiver.ToList(),
                                    msg.T016_EmailAssunto, msg.T016_EmailCorpo, true, null, MailPriority.High,
                                    true, msg.T016_EmailEmitente, msg.T016_EmailNomeDisplay, anexos);
                                cont.T016_EmailsTitulos.Remove(msg);
                            }
                            catch (Exception ex)
                            {
                                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error, LogName, SourceNotification);
                                msg.T016_DataEnvio = dateTimeCron.AddHours(1);
                            }
                        }

                    cont.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Misc.GravarLog(ex.FullMessage() + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error, LogName, SourceNotification);
            }
        }

        /// <summary>
        /// Sends an error report built from ModelEmail to sendMail.Destinatarios_CopiaOculta from
        /// the Hosting sender. IsEmail chooses whether the email or the SMS fields of the row fill
        /// the template. If the report cannot be sent, the failure is only logged, so the caller is
        /// not interrupted.
        /// </summary>
        private void NotificacaoTitulos_Exception(T016_EmailsTitulos msg, bool IsEmail, Exception ex)
        {
            var modelo = ModelEmail;
            string nat;
            if (IsEmail)
            {
                nat = "EMAIL";
                modelo = modelo.Replace("{DadosMsg}",
                    string.IsNullOrEmpty(msg.T016_EmailDestinatario)
                        ? "Sem email cadastrado!"
                        : msg.T016_EmailDestinatario);
                modelo = modelo.Replace("{DadosException}", ex.FullMessage());
                modelo = modelo.Replace("{CorpoMsg}", msg.T016_EmailCorpo);
            }
            else
            {
                nat = "SMS";
                modelo = modelo.Replace("{DadosMsg}",
                    string.IsNullOrEmpty(msg.T016_SMSDestinatario)
                        ? "Sem numero celular SMS cadastrado!"
                        : msg.T016_SMSDestinatario);
                modelo = modelo.Replace("{DadosException}", ex.FullMessage());
                modelo = modelo.Replace("{CorpoMsg}", msg.T016_SMSCorpo);
            }

            try
            {
                sendMail.SendMail(SendEmail.EmitenteEmail.Hosting,
                    new List<string> { sendMail.Destinatarios_CopiaOculta },
                    "Correção de Notificação [" + nat + "]!!!",
                    modelo.Replace("{Mensagem}", "Ao enviar " + nat + " ao cliente ocorreu um erro, cheque os dados para correção!!!")
                    , true, new List<string>(), MailPriority.High, true, null, "Tech Admin [Correção " + nat + "]", null);
            }
            catch (Exception exEnvio)
            {
                Misc.GravarLog(exEnvio.FullMessage() + Environment.NewLine + exEnvio.StackTrace, EventLogEntryType.Error, LogName, SourceNotification);
            }
        }        


        /// <summary>
        /// Returns today at the given hour, or tomorrow if that time is now or already past.
        /// Example: with 18, at 17:59 it gives 18:00 today, and at 18:00:00 it gives 18:00
        /// tomorrow. An hour outside 0–23 makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DateTime GetNextDate(int iHourSpecified)
        {
            var data = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, iHourSpecified, 0, 0);
            return  data <= DateTime.Now ? data.AddDays(1) : data;
        }

        /// <summary>
        /// Minutes left until the target, with a floor of 1 once the target has passed. Example:
        /// target 18:00 at 17:30 gives 30, and at 18:05 gives 1.
        /// </summary>
        private double GetMinutesFromSpecificDate(DateTime dataExecucao)
        {
            double time = (dataExecucao - DateTime.Now).TotalMinutes;
            return time > 0 ? time: TimeSpan.FromMinutes(1).TotalMinutes;
        }

        /// <summary>
        /// Passes the stamp of the job, the unit and the current time to datetime.DateDiff, and
        /// cuts the result to int. A key that is missing would give DateTime.MinValue as the stamp.
        /// </summary>
        private int GetDateControl(int idMaintenance, DateInterval interval, Dictionary<int, DateTime> DtControl)
        {
            return (int)datetime.DateDiff(DtControl.FirstOrDefault(a => a.Key == idMaintenance).Value, interval, DateTime.Now);
        }
        /// <summary>
        /// Replaces the stamp of the job with the current time. For the six keys the dictionary is
        /// built with, this is the same as assigning DtControl[idMaintenance].
        /// </summary>
        private void SetDateControl(int idMaintenance, Dictionary<int, DateTime> DtControl)
        {
            var item = DtControl.FirstOrDefault(a => a.Key == idMaintenance);
            DtControl.Remove(item.Key);
            DtControl.Add(idMaintenance, DateTime.Now);
        }


        #region windowsServiceMembers

        /// <summary>
        /// Standard ServiceBase disposal; components is never assigned here, so only the base
        /// disposal has any effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets the name under which the service is registered and controlled.
        /// </summary>
        private void InitializeComponent()
        {
            ServiceName = "FenteDexTechAdminServices";
        }

        #endregion
    }

   
}
