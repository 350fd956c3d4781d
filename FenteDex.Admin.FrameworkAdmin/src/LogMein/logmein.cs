/*
 * Imports remote-support sessions from a SOAP reporting web service and turns them into
 * support-attendance entities. One static client, built in the static constructor, serves every
 * method. GetReport sets the report area, time zone, date format, date range and delimiter on that
 * client, then fetches the report and splits it into rows of fields. ImportConvert gets the
 * session report and two survey reports, loads the stored attendances and the client entities from
 * the database, then builds new records in parallel. It skips sessions already stored, attaches
 * feedback and matches clients by CNPJ. RelSes gives the column position of each field in a
 * session row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using System.Data.Entity;

namespace FenteDex.Admin.FrameworkAdmin.LogMein
{
    public static class LogMein
    {
        const int LogMeinNode = 11847827;
        const int LogMeinChannel = 1542709320;
        const char LogMeinDelimiter = '§';
        /// <summary>
        /// Stays null if the constructor below fails. GetSessions is the only method that checks
        /// for that.
        /// </summary>
        static readonly APISoapClient LogMeinApi;
        public const string SourceImport = "TechAdmin Sevices - Importação de Atendimentos";

        /// <summary>
        /// A failure to build the client is written to the event log and not rethrown, so loading
        /// the class never fails because of the service configuration.
        /// </summary>
        static LogMein()
        {
            try
            {
                //Não modificar esse bindingConfiguration (APISoap12), pois é obrigatorio para o logmeinrescue
                LogMeinApi = new APISoapClient("APISoap12");
            }
            catch (Exception e)
            {
                Library.Misc.GravarLog(e.Message, EventLogEntryType.Error, "FenteDex - ADMIN", "Tech Admin - LogMeinWebService");
            }
        }

        /// <summary>
        /// Autenticação gerada na página de configurações do LogMeIn Rescue >> Web Services>>Web API
        /// </summary>
        /// <returns></returns>
        private static string GetAuthetication()
        {
            //Ambiente de Prod
            return "YOUR_LOGMEIN_RESCUE_AUTH_CODE";
        }

        public static bool IsTechnicalOnline()
        {
            // Returns true when the service reports an error as well as when a technician is
            // available, so an error is treated as someone being online.
            var result = LogMeinApi.isAnyTechAvailableOnChannel(out var anyoneOnline, LogMeinChannel, true);
            return result == isAnyTechAvailableOnChannelRet.isAnyTechAvailableOnChannelRet_Error || anyoneOnline;
        }

        public static string GetChat(int sessionId)
        {
            // The chat text comes back through the out parameter.
            var chat = LogMeinApi.getChat(out var log, sessionId, GetAuthetication());
            if (chat != getChatRet.getChat_OK)
                Library.Misc.GravarLog("Não foi possivel obter o chat",
                    EventLogEntryType.Error, "FenteDex - ADMIN", "Tech Admin - LogMeinWebService");

            // A failed call is only logged, and whatever the out parameter holds is still
            // returned.
            return log;
        }

        public static SESSION_V3[] GetSessions()
        {
            if (LogMeinApi == null)
                return null;

            try
            {
                // The fixed node is queried as a NODE reference.
                var result = LogMeinApi.getSession_V3(LogMeinNode, NODE_REF.NODE, GetAuthetication(), out var sessions);
                if (result != getSessionRet.getSession_OK)
                    Library.Misc.GravarLog(
                        "Não foi possível obter a sessão. " + Environment.NewLine + "Retorno: " + result,
                        EventLogEntryType.Error, "FenteDex - ADMIN", "Tech Admin - LogMeinWebService");
                // A non-OK result is logged but the sessions array is still returned. Only an
                // exception turns into a null result.
                return sessions;
            }
            catch (Exception e)
            {
                Library.Misc.GravarLog(
                    "Não foi possível obter a sessão. " + Environment.NewLine + "Retorno: " + e.Message,
                    EventLogEntryType.Error, "FenteDex - ADMIN", "Tech Admin - LogMeinWebService");
                return null;
            }
        }

        /// <summary>
        /// Each step below changes the report settings held by the service for this authentication,
        /// so the settings must be in place before getReport. The first step that does not return
        /// OK is logged under SourceImport and ends the method with null.
        /// </summary>
        public static List<string[]> GetReport(DateTime dataInicio, DateTime dataFim, REPORT reportType = REPORT.SESSION)
        {
            var auth = GetAuthetication();
            // -180 in standard time and -120 when the local clock is in daylight saving time.
            var timeZone = (short)(DateTime.Now.IsDaylightSavingTime()
                ? -120 //Horario de verão
                : -180); //Horario normal

            var reportarea = LogMeinApi.setReportArea(reportType, auth);
            if (reportarea != setReportAreaRet.setReportArea_OK)
            {
                Library.Misc.GravarLog("GetReport: " + reportarea, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            var tz = LogMeinApi.setTimezone(timeZone, auth);
            if (tz != setTimezoneRet.setTimezone_OK)
            {
                Library.Misc.GravarLog("GetReport: " + tz, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            var format = LogMeinApi.setDateFormat(DATEFORMAT.DDMMYY, auth);
            if (format != setDateFormatRet.setDateFormat_OK)
            {
                Library.Misc.GravarLog("GetReport: " + format, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            var datarange = LogMeinApi.setReportDate_v2(dataInicio, dataFim, auth);
            if (datarange != setReportDateRet.setReportDate_OK)
            {
                Library.Misc.GravarLog("GetReport: " + datarange, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            // The same delimiter is used below to split the report into fields, so these two must
            // stay in step.
            var delimiter = LogMeinApi.setDelimiter(Convert.ToString(LogMeinDelimiter), auth);
            if (delimiter != setDelimiterRet.setDelimiter_OK)
            {
                Library.Misc.GravarLog("GetReport: " + delimiter, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            var reportResult = LogMeinApi.getReport(out var report, LogMeinNode, NODE_REF.NODE, auth);
            if (reportResult != getReportRet.getReport_OK)
            {
                Library.Misc.GravarLog("GetReport: " + reportResult, EventLogEntryType.Error, "FenteDex - ADMIN", SourceImport);
                return null;
            }

            // The sequence '§', line break, '§' becomes '§§', so only a '§' followed by a line
            // break and then something other than '§' ends a row.
            report = report.Replace("§\n§", "§§");
            // Rows are split on '§' plus line break, and empty entries are dropped. "A§B§\nx§y§\n"
            // gives "A§B" and "x§y".
            var rows = report.Split(new[] { "§\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // The first row is the header and is removed, so the example above returns one row, {
            // "x", "y" }.
            rows.RemoveAt(0);
            return rows.Select(l => l.Split(LogMeinDelimiter)).ToList();
        }

        /// <summary>
        /// Returns null when the user gives up on a long period, when the period is negative, or
        /// when the session report is null or empty. Otherwise it returns only the sessions that
        /// are not yet stored, without saving them.
        /// </summary>
        public static List<T007_AtendimentosSuporte> ImportConvert(DateTime dataInicial, DateTime dataFinal, bool manual = true)
        {
            //Mais de 3 dias é muito tempo...
            if ((dataFinal - dataInicial).TotalDays > 3)
                if (MessageBox.Show("Pesquisas com período muito grande podem ser demoradas. Deseja continuar?", "Atenção", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return null;

            // This check comes after the long-period prompt, so a negative range never triggers
            // the prompt, since its TotalDays is below 3.
            if ((dataFinal - dataInicial).TotalDays < 0)
            {
                MessageBox.Show("Data final não pode ser superior a data de inicio.", "Operação cancelada.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            var sessions = GetReport(dataInicial, dataFinal);
            if (sessions == null || !sessions.Any())
                return null;

            // Either survey report may be null, and the lookups below use ?. so a missing survey
            // only leaves out the feedback.
            var customerSurvey = GetReport(dataInicial, dataFinal, REPORT.CUSTOMER_SURVEY);
            var technicianSurvey = GetReport(dataInicial, dataFinal, REPORT.TECHNICIAN_SURVEY);

            var atendimentosWeb = new List<T007_AtendimentosSuporte>();
            List<T007_AtendimentosSuporte> atendimentosDb;
            List<C003_EntidadesDeRelacionamentos> clientes;

            // Both lists are read in full before the parallel loop, which then uses them in memory
            // only. AsNoTracking keeps the context from tracking the loaded entities.
            using (var db = new DBModel_TechAdmin())
            {
                atendimentosDb = db.T007_AtendimentosSuporte.AsNoTracking()
                                    .Where(c => c.T007_DataInicio >= dataInicial && c.T007_DataInicio <= dataFinal)
                                    .ToList();

                // The address, municipality chain is loaded eagerly because the context is
                // disposed before the loop reads cliente.C003 addresses for the city.
                clientes = db.C003_EntidadesDeRelacionamentos.AsNoTracking().Include(e => e.R001_Enderecos_EntidadesDeRelacimentos.Select(a => a.C002_Enderecos.C001_Municipios))
                             .Where(a => a.C003_IsCliente).ToList();
            }

            // Rows are handled on several threads, and each one also calls GetChat, so the order
            // of the result list does not follow the report order.
            Parallel.ForEach(sessions, s =>
            {
                // Rows whose fields are all empty are skipped.
                if (string.IsNullOrEmpty(string.Join("", s)))
                    return;

                var sessionId = long.Parse(s[(int)RelSes.SessionId]);
                var workTime = TimeSpan.Parse(s[(int)RelSes.WorkTime]);

                // A session counts as already imported when a stored record has the same session
                // id and the same start time.
                if (atendimentosDb.Any(c => c.T007_SessaoID == long.Parse(s[(int)RelSes.SessionId]) && c.T007_DataInicio == DateTime.Parse(s[(int)RelSes.StartTime])))
                    //Já existem atendimentos no banco...
                    return;

                // Blank optional fields become null. The computer name is cut to 25 characters and
                // the computer IP to 15.
                var atendimento = new T007_AtendimentosSuporte
                             {
                                 #region Sessão

                                 T007_DataImportacao = DateTime.Now,
                                 T007_DataInicio = DateTime.Parse(s[(int)RelSes.StartTime]),
                                 T007_DataTermino = DateTime.Parse(s[(int)RelSes.EndTime]),
                                 T007_DataUltimaAcao = DateTime.Parse(s[(int)RelSes.LastActionTime]),
                                 T007_TecnicoNome = s[(int)RelSes.TechnicianName],
                                 T007_TecnicoID = int.Parse(s[(int)RelSes.TechnicianId]),
                                 T007_SessaoID = int.Parse(s[(int)RelSes.SessionId]),
                                 T007_SessaoTipo = s[(int)RelSes.SessionType],
                                 T007_SessaoStatus = s[(int)RelSes.Status],
                                 T007_ClienteSolicitante = string.IsNullOrEmpty(s[(int)RelSes.Nome]) ? null : s[(int)RelSes.Nome],
                                 T007_ClienteNome = string.IsNullOrEmpty(s[(int)RelSes.Posto]) ? null : s[(int)RelSes.Posto],
                                 T007_ClienteCNPJ = string.IsNullOrEmpty(s[(int)RelSes.Cnpj]) ? null : s[(int)RelSes.Cnpj].ToOnlyNumbers(),
                                 T007_ClienteComputador = string.IsNullOrEmpty(s[(int)RelSes.Computador]) ? null : s[(int)RelSes.Computador].Substring(0, s[(int)RelSes.Computador].Length > 25 ? 25 : s[(int)RelSes.Computador].Length),
                                 T007_ClienteIPComputador = string.IsNullOrEmpty(s[(int)RelSes.Ip]) ? null : s[(int)RelSes.Ip].Substring(0, s[(int)RelSes.Ip].Length > 15 ? 15 : s[(int)RelSes.Ip].Length),
                                 T007_ClienteCidade = string.IsNullOrEmpty(s[(int)RelSes.Cidade]) ? null : s[(int)RelSes.Cidade],
                                 T007_ClienteIP = string.IsNullOrEmpty(s[(int)RelSes.CustomerIp]) ? null : s[(int)RelSes.CustomerIp],
                                 T007_DispositivoID = string.IsNullOrEmpty(s[(int)RelSes.ComputerId]) ? default(Guid?) : Guid.Parse(s[(int)RelSes.ComputerId]),
                                 T007_FerramentasUtilizadas = string.IsNullOrEmpty(s[(int)RelSes.IncidentToolsUsedId]) ? null : s[(int)RelSes.IncidentToolsUsedId],
                                 T007_TempoConexao = s[(int)RelSes.ConnectingTime],
                                 T007_TempoEspera = s[(int)RelSes.WaitingTime],
                                 T007_TempoTotal = s[(int)RelSes.TotalTime],
                                 T007_TempoAtivo = s[(int)RelSes.ActiveTime],
                                 T007_TempoTrabalho = s[(int)RelSes.WorkTime],
                                 T007_TempoSuspensao = s[(int)RelSes.HoldTime],
                                 T007_TempoTransferencia = s[(int)RelSes.TransferTime],
                                 T007_TempoReinicializacao = s[(int)RelSes.RebootingTime],
                                 T007_TempoReconexao = s[(int)RelSes.ReconnectingTime],
                                 T007_Plataforma = string.IsNullOrEmpty(s[(int)RelSes.Platform]) ? null : s[(int)RelSes.Platform],
                                 T007_TecnicoEmail = s[(int)RelSes.TechnicianEmail],
                                 T007_ClienteChat = GetChat(int.Parse(s[(int)RelSes.SessionId])),
                                 T007_Navegador = string.IsNullOrEmpty(s[(int)RelSes.BrowserType]) ? null : s[(int)RelSes.BrowserType],
                                 T007_IsImportacaoManual = manual
                                 #endregion
                             };

                #region FeedBack

                // Survey rows are matched on column 1, which holds the session id as text.
                var customer = customerSurvey?.FirstOrDefault(c => c[1] == sessionId.ToString());

                // Customer feedback is attached only to sessions whose status contains "Closed"
                // and whose survey row has exactly 12 fields.
                if (customer != null && atendimento.T007_SessaoStatus.Contains("Closed") && customer.Length == 12)
                    atendimento.T011_AtendimentosFeedBack = new T011_AtendimentosFeedBack
                                                       {
                                                           T011_SessaoID = string.IsNullOrEmpty(customer[1]) ? 0 : long.Parse(customer[1]),
                                                           T011_DataHora = DateTime.Parse(customer[2]),
                                                           T011_Nome = string.IsNullOrEmpty(customer[3]) ? null : customer[3],
                                                           T011_BeltaDex = string.IsNullOrEmpty(customer[4]) ? default(byte?) : byte.Parse(customer[4]),
                                                           T011_Consultor = string.IsNullOrEmpty(customer[5]) ? default(byte?) : byte.Parse(customer[5]),
                                                           T011_Concluido = string.IsNullOrEmpty(customer[6]) ? default(byte?) : byte.Parse(customer[6]),
                                                           T011_Indicacao = string.IsNullOrEmpty(customer[7]) ? default(byte?) : byte.Parse(customer[7]),
                                                           T011_Comentario = string.IsNullOrEmpty(customer[8]) ? null : customer[8],
                                                           T011_TecnicoNome = string.IsNullOrEmpty(customer[9]) ? null : customer[9]
                                                       };

                #endregion

                #region FeedBack Tecnico

                // The technician survey needs a "Closed" status too, but it has no field-count
                // check.
                var tecinician = technicianSurvey?.FirstOrDefault(c => c[1] == sessionId.ToString());

                if (tecinician != null && atendimento.T007_SessaoStatus.Contains("Closed"))
                    atendimento.T012_TecnicoFeedBack =
                            new T012_TecnicoFeedBack
                            {
                                T012_HorarioAtendimento = string.IsNullOrEmpty(tecinician[8]) ? null : tecinician[8],
                                T012_MotivoChamado = string.IsNullOrEmpty(tecinician[6]) ? null : tecinician[6],
                                T012_MotivoNãoRelacionado = string.IsNullOrEmpty(tecinician[9]) ? null : tecinician[9],
                                T012_MotivoPendencia = string.IsNullOrEmpty(tecinician[5]) ? null : tecinician[5],
                                T012_OutrosAssuntos = string.IsNullOrEmpty(tecinician[7]) ? null : tecinician[7],
                                T012_Situacao = tecinician[4]
                            };

                #endregion

                #region Menssalidades

                // The CNPJ was reduced to digits above. Client matching runs only when it is a
                // valid CNPJ.
                if (FenteDex.Framework.InfraStandard.Commons.Extensions.strings.IsCnpj(atendimento.T007_ClienteCNPJ))
                {
                    // Clients are stored with the formatted CNPJ, so it is formatted before the
                    // comparison.
                    atendimento.T007_ClienteCNPJ = atendimento.T007_ClienteCNPJ.ToCpfCnpj(); //Formatar CNPJ para pegar do banco

                    // With no match, C003_ID is null and the name, city and on-demand flag from
                    // the report stay as they are.
                    var cliente = clientes.FirstOrDefault(c => c.C003_CNPJ_CPF == atendimento.T007_ClienteCNPJ);
                    atendimento.C003_ID = cliente?.C003_ID;
                    if (cliente != null)
                    {
                        atendimento.T007_ClienteCNPJ = cliente.C003_CNPJ_CPF;
                        atendimento.T007_ClienteNome = cliente.C003_RazaoSocial;
                        atendimento.T007_IsSobDemanda = cliente.C003_IsSuporteSobDemanda;
                        // The city becomes "Municipality - State" from the first address that is
                        // not the billing address.
                        atendimento.T007_ClienteCidade = cliente.R001_Enderecos_EntidadesDeRelacimentos
                                                       .FirstOrDefault(c => c.R001_IsEnderecoCobranca == false)?.C002_Enderecos.C001_Municipios.C001_Nome + " - " +
                                                cliente.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(c => c.R001_IsEnderecoCobranca == false)?.C002_Enderecos.C001_Municipios.S001_Sigla;
                    }

                    // Billed hours round the work time up to the next hour whenever minutes or
                    // seconds remain. 02:00:30 gives 3, while 02:00:00 gives 2. Only the Hours
                    // part of the TimeSpan is used, and the result is cast to byte.
                    if (atendimento.T007_IsSobDemanda)
                        atendimento.T007_TempoCobranca = (byte)(!(workTime.Seconds <= 0 && workTime.Minutes <= 0) ? workTime.Hours + 1 : workTime.Hours); //Adicionar +1 caso tenha segundos ou minutos para cima
                }

                #endregion

                // List<T> is not thread-safe, so additions from the parallel loop are serialized
                // on the list itself.
                lock (atendimentosWeb)
                    atendimentosWeb.Add(atendimento);
            });

            return atendimentosWeb;
        }

        /// <summary>
        /// Each member's value is the column index of that field in a session-report row, starting
        /// with StartTime at 0. Adding, removing or reordering members shifts every later index.
        /// </summary>
        public enum RelSes : int
        {
            StartTime, EndTime, LastActionTime, TechnicianName, TechnicianId, SessionId, SessionType, Status, Nome, Posto, Cnpj, Computador, Ip, Cidade, Tracking,
            CustomerIp, ComputerId, IncidentToolsUsedId, Resolved, ChannelId, ChannelName, CallingCard, ConnectingTime, WaitingTime, TotalTime, ActiveTime, WorkTime, HoldTime,
            TransferTime, RebootingTime, ReconnectingTime, Platform, TechnicianEmail, TechnicianGroup, BrowserType
        }
    }
}
