/*
 * Pulls remote-support session data from a SOAP service and turns it into support-attendance
 * entities for the local database. A static client is created once. GetReport configures report
 * area, time zone, date format, date range and delimiter on the service, then fetches a delimited
 * text report and splits it into field arrays indexed by RelSes. ImportConvert confirms long
 * ranges with the user and fetches the session report plus the customer and technician survey
 * reports. It skips sessions already stored and builds entities in parallel, attaching feedback,
 * chat text and matched customer data. Failures are written to the event log, and most of them
 * return null.
 */
namespace FenteDex.Admin.Framework.LogMein
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using FenteDex.Admin.ContextModel.TechAdmin;
    using FenteDex.Admin.Framework.Library;
    using FenteDex.Admin.Framework.LogmeinRescueApi;

    /// <summary>
    /// Shares one SOAP client across all calls; every call that takes an auth code receives the
    /// same value from GetAuthetication.
    /// </summary>
    public static class LogMein
    {
        private const string LogMeinUser = "<LOGMEIN_USER>"; // login do logmein seja por celular, tablet ou outro dispositivo

        private const string LogMeinPassword = "<LOGMEIN_PASSWORD>"; // senha do logmein seja por celular, tablet ou outro dispositivo

        /// <summary>
        /// Passed with NODE_REF.NODE to both getSession_V3 and getReport, so sessions and reports
        /// come from the same node.
        /// </summary>
        private const int LogMeinNode = 11847827; // ID de Nó criado no LogMein.

        /// <summary>
        /// Only used by IsTechnicalOnline to ask whether a technician is available on this channel.
        /// </summary>
        private const int LogMeinChannel = 1542709320; // ID do canal criado no LogMeIN.

        /// <summary>
        /// The same character configures the report through setDelimiter and later splits its rows,
        /// so both uses must stay in sync.
        /// </summary>
        private const char LogMeinDelimiter = '§';

        /// <summary>
        /// Stays null if the static constructor fails; GetSessions checks for that and returns
        /// null.
        /// </summary>
        private static readonly APISoapClient LogMeinApi;

        /// <summary>
        /// Event log source for every error logged by GetReport.
        /// </summary>
        public const string SourceImport = "TechAdmin Sevices - Importação de Atendimentos";

        static LogMein()
        {
            try
            {
                // The client is built from the endpoint configuration named "APISoap12" in the
                // application config.
                LogMeinApi = new APISoapClient("APISoap12");
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed so the type still initializes, leaving
                // LogMeinApi null.
                ex.Message.GravarLog(EventLogEntryType.Error, "FenteDex", "Tech Admin - LogMeinWebService");
            }
        }

        #region Authentication

        /// <summary>
        ///     The get authetication.
        /// </summary>
        /// <returns>
        ///     The <see cref="string" />.
        /// </returns>
        private static string GetAuthetication()
        {
            // Used as the auth code argument by GetChat, GetSessions and every setup call in
            // GetReport.
            return
              "<LOGMEIN_AUTH_CODE>";
        }

        #endregion

        /// <summary>
        /// Each member's numeric value is the position of that field in a split session report row,
        /// counted from StartTime = 0 up to BrowserType = 34. Reordering or inserting members
        /// shifts every index that ImportConvert reads.
        /// </summary>
        public enum RelSes
        {
            StartTime,
            EndTime,
            LastActionTime,
            TechnicianName,
            TechnicianId,
            SessionId,
            SessionType,
            Status,
            Nome,
            Posto,
            Cnpj,
            Computador,
            Ip,
            Cidade,
            Tracking,
            CustomerIp,
            ComputerId,
            IncidentToolsUsedId,
            Resolved,
            ChannelId,
            ChannelName,
            CallingCard,
            ConnectingTime,
            WaitingTime,
            TotalTime,
            ActiveTime,
            WorkTime,
            HoldTime,
            TransferTime,
            RebootingTime,
            ReconnectingTime,
            Platform,
            TechnicianEmail,
            TechnicianGroup,
            BrowserType,
        }

        public static bool IsTechnicalOnline()
        {
            bool isAnyTechAvailable;
            var result = LogMeinApi.isAnyTechAvailableOnChannel(out isAnyTechAvailable, LogMeinChannel, true);

            // An error result from the service also counts as available, so the method returns
            // true either when the call fails or when it reports an available technician.
            return result == isAnyTechAvailableOnChannelRet.isAnyTechAvailableOnChannelRet_Error || isAnyTechAvailable;
        }

        public static string GetChat(int sessionId)
        {
            string chatTabHTML;
            // The session id is passed to the service as an int together with the shared auth
            // code.
            var result = LogMeinApi.getChat(out chatTabHTML, sessionId, LogMein.GetAuthetication());

            // A failed call is logged but not raised; the out value is returned regardless, so
            // callers get whatever the service put there.
            if (result != getChatRet.getChat_OK)
            {
                "Não foi possivel obter o chat".GravarLog(EventLogEntryType.Error, "FenteDex", "Tech Admin - LogMeinWebService");
            }
            return chatTabHTML;
        }

        public static SESSION_V3[] GetSessions()
        {
            // Guards against a static constructor that failed to create the client.
            if (LogMeinApi == null)
            {
                return null;
            }

            try
            {
                SESSION_V3[] sesions;
                // Asks for sessions under the configured node, passing the shared auth code.
                var result = LogMeinApi.getSession_V3(LogMeinNode, NODE_REF.NODE, LogMein.GetAuthetication(), out sesions);

                // A non-OK result is logged but the out array is still returned to the caller.
                if (result != getSessionRet.getSession_OK)
                {
                    $"Não foi possível obter a sessão. {Environment.NewLine}Retorno: {result.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", "Tech Admin - LogMeinWebService");
                }

                return sesions;
            }
            catch (Exception ex)
            {
                $"Não foi possível obter a sessão. {Environment.NewLine}Retorno: {ex.Message}".GravarLog(EventLogEntryType.Error, "FenteDex", "Tech Admin - LogMeinWebService");
            }

            // Reached only when the call threw; the exception message has already been logged.
            return null;
        }


        #region GetReport

        /// <summary>
        /// The setup calls run in a fixed order before getReport: area, time zone, date format,
        /// date range, delimiter. Any non-OK result is logged with SourceImport and the method
        /// returns null without fetching. Calling it again with another REPORT type reconfigures
        /// the area before fetching.
        /// </summary>
        public static List<string[]> GetReport(DateTime dataInicio, DateTime dataFim, REPORT reportType = REPORT.SESSION)
        {
            // =================================================================
            // ===================== Autenticação the API ======================

            var authentication = GetAuthetication();


            // =================================================================
            // ===================== Configura relatório  ======================

            var timeZone = (short)(DateTime.Now.IsDaylightSavingTime() ? -120 : -180);

            // Seleciona tipo de relatório a ser consultado.
            var setReportArea = LogMeinApi.setReportArea(reportType, authentication);
            if (setReportArea != setReportAreaRet.setReportArea_OK)
            {
                $"GetReport: {setReportArea.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // Configura a hora.
            var setTimezone = LogMeinApi.setTimezone(timeZone, authentication);
            // The time zone value set here is -120 when the local clock is in daylight saving time
            // and -180 otherwise.
            if (setTimezone != setTimezoneRet.setTimezone_OK)
            {
                $"GetReport: {setTimezone.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // Configure a formatacao da data do relatório.
            var setDateFormat = LogMeinApi.setDateFormat(DATEFORMAT.DDMMYY, authentication);
            // Dates are requested in DDMMYY form, and ImportConvert later parses them with
            // DateTime.Parse under the current culture.
            if (setDateFormat != setDateFormatRet.setDateFormat_OK)
            {
                $"GetReport: {setDateFormat.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // Configure o range de dias a serem buscaos no LogMein
            var setReportDate = LogMeinApi.setReportDate_v2(dataInicio, dataFim, authentication);
            if (setReportDate != setReportDateRet.setReportDate_OK)
            {
                $"GetReport: {setReportDate.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // Configure o separador de campos.
            var setDelimiter = LogMeinApi.setDelimiter(Convert.ToString(LogMeinDelimiter), authentication);
            if (setDelimiter != setDelimiterRet.setDelimiter_OK)
            {
                $"GetReport: {setDelimiter.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // =================================================================
            // ========================== Consulta  ============================

            string xml;
            // Returns the whole report as one text block in the out parameter xml.
            var getReport = LogMeinApi.getReport(out xml, LogMeinNode, NODE_REF.NODE, authentication);

            if (getReport != getReportRet.getReport_OK)
            {
                $"GetReport: {getReport.ToString()}".GravarLog(EventLogEntryType.Error, "FenteDex", SourceImport);
                return null;
            }

            // replace NewLine case they come after data string.
            xml = xml.Replace("§\n§", "§§");

            // A newline directly between two delimiters is collapsed first so it does not split a
            // row. Rows end with a delimiter followed by a newline. Example: "A§B§\nx§y§\n" splits
            // into "A§B", "x§y" and an empty entry, which RemoveEmptyEntries drops.
            var sessionReport = xml.Split(new[] { "§\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // remove a 1º linha que contem a string de cabeço
            sessionReport.RemoveAt(0);

            // After the header row is removed, each remaining row is split on the delimiter; in
            // the example this gives one array {"x","y"}.
            return sessionReport.Select(l => l.Split(LogMeinDelimiter)).ToList();
        }

        /// <summary>
        ///     Seleciona o número de dias que será feita a busca dos atendimentos
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <param name="manual"></param>
        /// <returns></returns>
        public static List<T007_AtendimentosSuporte> ImportConvert(DateTime dataInicial, DateTime dataFinal, bool manual = true)
        {
            // Validação de data
            if ((dataFinal - dataInicial).TotalDays > 3)
            {
                // Ranges longer than three days ask for confirmation, with No as the default
                // button; answering No returns null.
                if (MessageBox.Show("Pesquisas com período muito grande podem ser demoradas. Deseja continuar?",
                                    "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return null;
                }
            }

            // A start date later than the end date gives a negative span, so the import is
            // cancelled and null is returned.
            if ((dataFinal - dataInicial).TotalDays < 0)
            {
                MessageBox.Show("Data final não pode ser superior a data de inicio.",
                "Operação cancelada.", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return null;
            }

            // Relatório de sesões de suporte.
            var sessionReport = GetReport(dataInicial, dataFinal);

            // Verifica se existe algum atendimento na consulta feita.. se não existir sai fora.
            if (sessionReport == null || !sessionReport.Any())
            {
                return null;
            }

            // Recupera o relatório de avaliação do cliente.
            var customerSurvey = GetReport(dataInicial, dataFinal, REPORT.CUSTOMER_SURVEY);

            // Recupera o relatório de avaliação do técnico.
            var technicianSurvey = GetReport(dataInicial, dataFinal, REPORT.TECHNICIAN_SURVEY);

            // Filled from several threads inside Parallel.ForEach, so every Add is done under the
            // lock below.
            var atendimentosWeb = new List<T007_AtendimentosSuporte>();
            List<T007_AtendimentosSuporte> atendimentosDb;
            List<C003_EntidadesDeRelacionamentos> clientes;
            using (var context = new DBModel_TechAdmin())
            {
                // Stored attendances whose start falls in the range are loaded once and used for
                // the duplicate check in the loop.
                atendimentosDb =
                    context.T007_AtendimentosSuporte.AsNoTracking()
                                                    .Where(c => c.T007_DataInicio >= dataInicial &&
                                                                c.T007_DataInicio <= dataFinal)
                                                    .ToList();
                // All client entities are loaded with their addresses and municipalities, so the
                // loop can read city data after the context is disposed.
                clientes =
                    context.C003_EntidadesDeRelacionamentos.AsNoTracking()
                                                           .Include(e => e.R001_Enderecos_EntidadesDeRelacimentos.Select(a => a.C002_Enderecos.C001_Municipios))
                                                           .Where(a => a.C003_IsCliente)
                                                           .ToList();
            }

            // Rows are handled concurrently, so the order of the returned list does not follow the
            // report order.
            Parallel.ForEach(sessionReport, s =>
            {
                // Pula para próxima interação caso o array esteja vazio
                if (string.IsNullOrEmpty(string.Join("", s)))
                {
                    // A row whose fields join to an empty string carries no data and is skipped.
                    return;
                }

                // These three values drive the duplicate check and, for on-demand clients, the
                // charged hours.
                var sessionId = long.Parse(s[(int)RelSes.SessionId]);
                var dataInicio = DateTime.Parse(s[(int)RelSes.StartTime]);
                var totalSegundos = TimeSpan.Parse(s[(int)RelSes.WorkTime]);

                // Verifica se o item já existe no banco de dados.
                if (atendimentosDb.Any(c => c.T007_SessaoID == sessionId && c.T007_DataInicio == dataInicio))
                {
                    // Pula para próxima interação.
                    return;
                }

                // Computer name is cut to at most 25 characters and IP to at most 15; for example,
                // a 30-character name keeps its first 25 characters. Empty text fields become
                // null, and the chat text is fetched with one service call per new session.
                var t007 = new T007_AtendimentosSuporte
                {
                    T007_DataImportacao = DateTime.Now,
                    // dados do tecnico
                    T007_DataInicio = DateTime.Parse(s[(int)RelSes.StartTime]),
                    T007_DataTermino = DateTime.Parse(s[(int)RelSes.EndTime]),
                    T007_DataUltimaAcao = DateTime.Parse(s[(int)RelSes.LastActionTime]),
                    T007_TecnicoNome = s[(int)RelSes.TechnicianName],
                    T007_TecnicoID = int.Parse(s[(int)RelSes.TechnicianId]),
                    T007_SessaoID = int.Parse(s[(int)RelSes.SessionId]),
                    T007_SessaoTipo = s[(int)RelSes.SessionType],
                    T007_SessaoStatus = s[(int)RelSes.Status],
                    // T007_ClienteSolicitante
                    T007_ClienteSolicitante = string.IsNullOrEmpty(s[(int)RelSes.Nome]) ? null : s[(int)RelSes.Nome],
                    // T007_ClienteNome
                    T007_ClienteNome = string.IsNullOrEmpty(s[(int)RelSes.Posto]) ? null : s[(int)RelSes.Posto],
                    // T007_ClienteCNPJ
                    T007_ClienteCNPJ = string.IsNullOrEmpty(s[(int)RelSes.Cnpj]) ? null : s[(int)RelSes.Cnpj].OnlyNumber(),
                    // dados do cliente
                    T007_ClienteComputador = string.IsNullOrEmpty(s[(int)RelSes.Computador]) ? null : s[(int)RelSes.Computador].Substring(0, s[(int)RelSes.Computador].Length>25?25:s[(int)RelSes.Computador].Length),
                    T007_ClienteIPComputador = string.IsNullOrEmpty(s[(int)RelSes.Ip]) ? null : s[(int)RelSes.Ip].Substring(0, s[(int)RelSes.Ip].Length>15?15:s[(int)RelSes.Ip].Length),
                    // T007_ClienteCidade
                    T007_ClienteCidade = string.IsNullOrEmpty(s[(int)RelSes.Cidade]) ? null : s[(int)RelSes.Cidade],
                    T007_DispositivoID = string.IsNullOrEmpty(s[(int)RelSes.ComputerId]) ? (Guid?)null : Guid.Parse(s[(int)RelSes.ComputerId]),
                    T007_ClienteIP = string.IsNullOrEmpty(s[(int)RelSes.CustomerIp]) ? null : s[(int)RelSes.CustomerIp],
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
                    T007_Navegador = string.IsNullOrEmpty(s[(int)RelSes.BrowserType]) ? null : s[(int)RelSes.BrowserType],
                    T007_ClienteChat = GetChat(int.Parse(s[(int)RelSes.SessionId])),
                    T007_IsImportacaoManual = manual
                };

                // Busca informações de Feed Back do cliente para atendimento.
                var finedCustomerSurvery = customerSurvey?.FirstOrDefault(c => c[1] == sessionId.ToString());
                // Survey rows are matched by their second column against the session id. Customer
                // feedback is attached only to sessions whose status contains "Closed" and only
                // when the survey row has exactly 12 fields.
                if (finedCustomerSurvery != null && t007.T007_SessaoStatus.Contains("Closed") && finedCustomerSurvery.Length == 12)
                {
                    t007.T011_AtendimentosFeedBack = new T011_AtendimentosFeedBack
                    {
                        T011_SessaoID = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.SessionId]) ? 0 : long.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.SessionId]),
                        T011_DataHora = DateTime.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.DateTime]),
                        T011_Nome      = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.CustomerName]) ? null : finedCustomerSurvery[(int)FeedBackCustumerRel.CustomerName],
                        T011_BeltaDex = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.Q1_TecnicoPosturaPositiva]) ? (byte?)null : byte.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.Q1_TecnicoPosturaPositiva]),
                        T011_Consultor = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.Q2_TreinamentoSatisfatorio]) ? (byte?)null : byte.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.Q2_TreinamentoSatisfatorio]),
                        T011_Concluido = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.Q3_AtendimentoAtingiuObjetivto]) ? (byte?)null : byte.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.Q3_AtendimentoAtingiuObjetivto]),
                        T011_Indicacao = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.Q4_RecomendaoAtendimento]) ? (byte?)null : byte.Parse(finedCustomerSurvery[(int)FeedBackCustumerRel.Q4_RecomendaoAtendimento]),
                        T011_Comentario = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.Comentario]) ? null : finedCustomerSurvery[(int)FeedBackCustumerRel.Comentario],
                        T011_TecnicoNome = string.IsNullOrEmpty(finedCustomerSurvery[(int)FeedBackCustumerRel.TechnicianName]) ? null : finedCustomerSurvery[(int)FeedBackCustumerRel.TechnicianName]
                    };
                }

                // Busca informação de feedBack do tecnico para atendimento.
                var finedTechnicianSurvery = technicianSurvey?.FirstOrDefault(a => a[1] == sessionId.ToString());
                // Technician feedback is matched the same way and also needs a "Closed" status,
                // but the field count is not checked here.
                if (finedTechnicianSurvery != null && t007.T007_SessaoStatus.Contains("Closed"))
                {
                    t007.T012_TecnicoFeedBack = new T012_TecnicoFeedBack
                    {
                        T012_HorarioAtendimento = string.IsNullOrEmpty(finedTechnicianSurvery[(int)FeedBackTechnicinaRel.HorarioAgendado])
                                                      ? null
                                                      : finedTechnicianSurvery[(int)FeedBackTechnicinaRel.HorarioAgendado],
                        T012_MotivoChamado =
                            string.IsNullOrEmpty(finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoRealChamado])
                                ? null
                                : finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoRealChamado],
                        T012_MotivoNãoRelacionado = string.IsNullOrEmpty(finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoTicketNaoRelacionado])
                                                        ? null
                                                        : finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoTicketNaoRelacionado],
                        T012_MotivoPendencia =
                            string.IsNullOrEmpty(finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoPendencia])
                                ? null
                                : finedTechnicianSurvery[(int)FeedBackTechnicinaRel.MotivoPendencia],
                        T012_OutrosAssuntos = string.IsNullOrEmpty(finedTechnicianSurvery[(int)FeedBackTechnicinaRel.OutrosAssuntos])
                                                  ? null
                                                  : finedTechnicianSurvery[(int)FeedBackTechnicinaRel.OutrosAssuntos],
                        T012_Situacao = finedTechnicianSurvery[(int)FeedBackTechnicinaRel.SituacaoChamado]
                    };
                }

                // Acerta mascara do cnpj;
                if (t007.T007_ClienteCNPJ.IsCnpj())
                {
                    // The CNPJ was reduced to digits earlier; a 14-digit value gets the mask
                    // applied, so the client lookup below compares the masked form against
                    // C003_CNPJ_CPF.
                    t007.T007_ClienteCNPJ = t007.T007_ClienteCNPJ.Length == 14 ?
                    t007.T007_ClienteCNPJ.SetMask_CNPJ() :
                    t007.T007_ClienteCNPJ;

                    // Busca o cliente pelo CNPJ e relaciona ao atendimento.
                    var cliente = clientes.FirstOrDefault(c => c.C003_CNPJ_CPF == t007.T007_ClienteCNPJ);

                    // When no customer matches, C003_ID is set to null and the name and CNPJ
                    // taken from the report are kept.
                    t007.C003_ID = cliente?.C003_ID;
                    t007.T007_ClienteCNPJ = cliente?.C003_CNPJ_CPF ?? t007.T007_ClienteCNPJ;
                    t007.T007_ClienteNome = cliente?.C003_RazaoSocial ?? t007.T007_ClienteNome;
                    t007.T007_IsSobDemanda = cliente?.C003_IsSuporteSobDemanda ?? false;
                    // City comes from the client's first non-billing address as municipality name,
                    // " - ", then state abbreviation. When no client or no such address is found,
                    // the null parts join as empty strings and the value is " - ".
                    t007.T007_ClienteCidade = cliente?.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(c => !c.R001_IsEnderecoCobranca)?.C002_Enderecos.C001_Municipios.C001_Nome
                                              + " - "
                                              + cliente?.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(c => !c.R001_IsEnderecoCobranca)?.C002_Enderecos.C001_Municipios.S001_Sigla;

                    // Calcula o tempo para cobrança.
                    if (t007.T007_IsSobDemanda)
                    {
                        // Charged hours round up on any leftover minutes or seconds. For example,
                        // 1:00:30 gives 2, and 2:00:00 gives 2.
                        t007.T007_TempoCobranca = (byte)(totalSegundos.Seconds > 0 || totalSegundos.Minutes > 0 ? totalSegundos.Hours + 1 : totalSegundos.Hours);
                    }
                }

                // List<T> is not safe for concurrent writes, so adds from the parallel body are
                // serialized on the list itself.
                lock (atendimentosWeb)
                {
                    atendimentosWeb.Add(t007);
                }
            });

            // Contains only new sessions; nothing is saved here, so persisting the list is left to
            // the caller.
            return atendimentosWeb;
        }

        #endregion
    }
}
