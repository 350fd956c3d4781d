/*
 * Exports rows from the local SQL Server database to a remote web service, one table at a time,
 * and keeps per-row stamp columns that record which rows were sent. Export gets a bearer token,
 * asks ChoiceGetRegister for each EnumSynch entry's pending rows, writes their ids to a CSV in a
 * temp folder, posts the rows, and then ReadingFileStamp stamps the rows from every pending CSV
 * and deletes those files. DataBase builds, and can run, the schema scripts that the stamps rely
 * on: columns, indexes, the Synch_ID column and triggers, or their removal. Results are collected
 * into report entries, the event log and the shared Base.ResumeSynch list. When the integration
 * type is DashBoard, WsUpdate also posts each result to the admin portal.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.SynchService.ModelPortal;
using FenteDex.SynchService.ViewModel;
using FenteDex.SynchService.ViewModel.Properties;
using System.Linq;
using System.Text;
using FenteDex.Framework.Infra.Security;
using System.Reflection;
using System.Net;
using static FenteDex.SynchService.ViewModel.Resources;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Classe utilizada para execução dos serviços com INTEGRAÇÃO PORTAL
    /// </summary>
    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// Set only after UpdateBd has run the Update script without error, so UpdateDB changes the
        /// schema at most once per instance; it stays false after a failure, so the next call tries
        /// again.
        /// </summary>
        private bool IsUpdatedBd;
        private EventLog _log;

        private const int TakeMax = 2500;
        /// <summary>
        /// Name of the stamp column that the generated scripts add, index, watch in triggers and
        /// clear, and that ReadingFileStamp sets to GETDATE() once a row has been exported.
        /// </summary>
        private const string CONST_NameColumnStamp = "SynchPS_Stamp";
        private const string CONST_NameIndexColumnStamp = "Idx_SynchPS_Stamp";

        /// <summary>
        /// Form body for the token request: {0} is the cleaned user and {1} is the password. Export
        /// fills it and passes it to Resources.GetBearer.
        /// </summary>
        private const string CONST_GrantTypeToken = "&username={0}&password={1}&system=TSPS&grant_type=password";
        private const string CONST_ControllerServiceToken = "Token";

        /// <summary>
        /// The trailing separator matters: ReadingFileStamp strips this exact prefix from each file
        /// path, so the three-digit table index is left at the start of the remaining name.
        /// </summary>
        private string PathIds
        {
            get { return Path.Combine(Path.GetTempPath(), "TSSS_IDs" + Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// Created on first use. If the "SS - FenteDex" log is missing, the event source for the
        /// Export service is registered under it first. The overflow policy is then set to
        /// overwrite old entries, and a NotSupportedException from that call is ignored.
        /// </summary>
        private EventLog Log
        {
            get
            {
                if (_log == null)
                {
                    // inicializa envento e cria log
                    if (!EventLog.Exists("SS - FenteDex"))
                        EventLog.CreateEventSource(new EventSourceCreationData(string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()), "SS - FenteDex"));

                    _log = new EventLog("SS - FenteDex", Environment.MachineName, string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()));
                    try { _log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }
                return _log;
            }
            set { _log = value; }
        }


        /// <summary>
        /// Builds the list by casting 0, 1, 2 … up to the value count into EnumSynch, so it matches
        /// the enum only while its values are numbered contiguously from zero. The Export loop
        /// relies on the same numbering.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                var enumRegisters = new List<Enum>();
                for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                    enumRegisters.Add((EnumSynch)intLoop);

                return enumRegisters;
            }
        }

        /// <summary>
        /// Filled during Export from the first Empresa row's CNPJ, with RemoveIlegalChars applied.
        /// </summary>
        public string Cnpj { get; set; }

        /// <summary>
        /// The fileConfig argument is not read. A DBModel is created only to supply the connection
        /// string to UpdateBd, which the IsUpdatedBd flag limits to one successful run.
        /// </summary>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
            var model = new DBModel();

            if (!IsUpdatedBd)
                UpdateBd(model);
        }

        /// <summary>
        /// Atualiza banco de dados pela SQL ou somente retorna os scripts
        /// </summary>
        /// <param name="stringConnection">Conexão com o banco de dados que terá as tabelas atualizadas</param>
        /// <param name="options">Opções de execução do script para destruir as configurações de integração</param>
        public void DataBase(ref string stringConnection, EnumInterfaceOptionsBD options)
        {
            // The ref parameter is both input and output: a non-empty connection string makes the
            // script run against that database, and in every case the parameter ends up holding
            // the script text. Passing an empty string therefore returns the script without
            // running it. An option outside the three cases leaves the script empty.
            try
            {
                var script = new StringBuilder();
                switch (options)
                {
                    // Order matters: the stamp columns come first, then the indexes built on them,
                    // the Synch_ID columns, and last the triggers that refer to the stamp column.
                    case EnumInterfaceOptionsBD.Update:
                        script.AppendLine(AddColumns());
                        script.AppendLine(AddIndexColumns());
                        script.AppendLine(AddSynchID());
                        script.AppendLine(Triggers());
                        break;
                    case EnumInterfaceOptionsBD.ClearStamp:
                        script.AppendLine(UpdateClearStamp());
                        break;
                    // Removal runs in reverse dependency order: triggers, then indexes, then
                    // columns. The fixed _UpdatePS triggers and the SynchPS_ID indexes and columns
                    // follow in the same order.
                    case EnumInterfaceOptionsBD.Destroy:
                        script.AppendLine(DestroyTriggers_001());
                        script.AppendLine(DestroyIndexs_002());
                        script.AppendLine(DestroyColumns_003());
                        script.AppendLine(DestroyPSLastTriggers_001());
                        script.AppendLine(DestroyPSLastIndexsGuidID_002());
                        script.AppendLine(DestroyPSLastColumnsGuidID_003());
                        break;
                }

                //se tiver conexão executa o script no SQL
                if (!string.IsNullOrEmpty(stringConnection))
                {
                    // The script goes to Resources.ExecuteScript as a single string, and the
                    // connection is disposed once it returns.
                    var connectionSql = new SqlConnection(stringConnection);
                    connectionSql.Open();
                    Resources.ExecuteScript(script.ToString(), connectionSql);

                    connectionSql.Dispose();
                    connectionSql.Close();
                }

                //Retorna em String os script do banco de dados
                stringConnection = script.ToString();
            }
            catch (SqlException ex)
            {
                // Both handlers rethrow a plain Exception that carries only the message, so
                // callers see the text but lose the original exception type and stack.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Exportação dos registro do SQL
        /// </summary>
        /// <param name="fileConfig">Controla a configuração de execução do serviço</param>
        public void Export(SettingConfig_SS fileConfig)
        {
            var resume = new List<objPrintReport>();
            // Start time is kept as the time of day. The end time is subtracted from it to give
            // the duration sent by WsUpdate; for example, 10:00:05 to 10:02:30 gives 00:02:25.
            TimeSpan timeStart = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Every status message starts with a one-character flag: "0" marks an error and "1"
            // marks success. The finally block reads this flag and then strips it before showing
            // the message.
            const string CONST_WARNING = "0";

            try
            {
                //conecta-se ao EF para buscar os padrões do SQL
                var model = new DBModel();

                #region Verificando algumas conficurações necessárias

                // Both checks throw before any work begins; the outer catch logs the message and
                // reports it through WsUpdate.
                if (string.IsNullOrEmpty(fileConfig.SettingWsExport))
                    throw new InvalidOperationException("Serviço sem parametrização de URL do WebService de Exportação para busca dos registros.");

                if (string.IsNullOrEmpty(fileConfig.SettingWsPassword) || string.IsNullOrEmpty(fileConfig.SettingWsUser))
                    throw new InvalidOperationException("Serviço sem parametrização de usuario e senha para a Exportação de busca dos registros.");
                #endregion

                string password = string.Empty;
                string user = fileConfig.SettingWsUser.RemoveIlegalChars();

                // The stored password may be encrypted or plain text: if decryption throws, the
                // configured value is used as it is.
                try
                {
                    password = Cripto.DoDecryption(fileConfig.SettingWsPassword);
                }
                catch (Exception)
                {
                    password = fileConfig.SettingWsPassword;
                }

                // Requests the bearer token from the Token controller before the table loop,
                // because each table's post sends TokenAccess.access_token.
                Resources.GetBearer(fileConfig.SettingWsExport, CONST_ControllerServiceToken, string.Format(CONST_GrantTypeToken, user, password));

                // Removes only earlier Export entries from the shared summary list, so the log
                // file written at the end shows this run's export results next to any entries kept
                // for other service types.
                Base.ResumeSynch.RemoveAll(x => x.TypeService == EnumTypeService.Export);
                Resources.CreatePath(PathIds, true);
                // If the Empresa table is empty, FirstOrDefault yields null, this line throws, and
                // the whole run falls to the outer catch.
                Cnpj = model.Empresa.FirstOrDefault().CNPJ.RemoveIlegalChars();

                #region Exportando Bancos de Variados do SQL

                // Each iteration handles one table and catches its own errors, so one failed table
                // does not stop the rest. Its report row starts with all three steps marked "N".
                for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                {
                    IList<dynamic> genericList = null;
                    var ids = string.Empty;
                    var messageLab1 = string.Empty;
                    var messageLab2 = string.Empty;
                    var pathOf = string.Empty;

                    var print = new objPrintReport
                    {
                        id = intLoop,
                        NameDisplay = ((EnumSynch)intLoop).GetDisplay(),
                        Passo1 = "N",
                        Passo2 = "N",
                        Passo3 = "N"
                    };

                    try
                    {
                        // ChoiceGetRegister also fills ids through the ref parameter. For an index
                        // it does not map it returns null, and reading Count then throws into the
                        // general catch below.
                        genericList = ChoiceGetRegister(model, ref ids, intLoop, fileConfig.SettingWsDateInitial);
                        print.QtdeRegistros = genericList.Count;

                        if (genericList.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ids))
                            {
                                // The file name is the table index padded to three digits plus a
                                // minute timestamp, so table 7 gives a name starting with "007_".
                                // ReadingFileStamp later reads that prefix to find the table.
                                pathOf = Path.Combine(PathIds, string.Format("{0}_{1}.csv", intLoop.ToString("000"), DateTime.Now.ToString("yyMMddHHmm")));
                                using (var sw = new StreamWriter(pathOf))
                                    sw.WriteLine(ids);

                                print.Passo1 = "S";
                            }

                            // IsThrowError makes a failed post throw. In that case the stamp step
                            // is skipped and the catch blocks record the error.
                            RestHelper.PostResponse<dynamic>(fileConfig.SettingWsExport, ((EnumSynch)intLoop).GetWS(), genericList, TokenAccess.access_token, IsThrowError: true);

                            print.Passo2 = "S";

                            // Processes every CSV in the id folder, not just the one written for
                            // this table, and deletes each file after stamping its rows.
                            ReadingFileStamp(model);

                            print.Passo3 = "S";

                            messageLab1 = "1Exportado pacote com Sucesso!";
                        }
                        else
                            messageLab1 = "1Sem registro para ser Exportado!";
                    }
                    catch (WebException wex)
                    {
                        // When the server sent a response, its status code, description and UTF-8
                        // body go into the message. Otherwise only the exception text is used.
                        if (wex.Response != null)
                        {
                            using (WebResponse response = wex.Response)
                            {
                                var httpResponse = (HttpWebResponse)response;
                                var streamReader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8);

                                messageLab1 = string.Format(CONST_WARNING + "WebService() Status: {0}\n", httpResponse.StatusCode)
                                            + string.Format("StatusDescrição: {0}\n", httpResponse.StatusDescription)
                                            + string.Format("Erro: {0}\n", streamReader.ReadToEnd())
                                            + string.Format("StackTrace: {0}", wex.FullTextException());
                            }
                        }
                        else
                            messageLab1 = string.Concat(CONST_WARNING + "WebService() Erro: Erro não catalogado do WebException -> ", wex.FullTextException());

                        // Each table failure is also reported to the portal with "0" as the time
                        // value, and the loop goes on to the next table.
                        WsUpdate(fileConfig, CONST_WARNING, wex.FullTextException());
                    }
                    catch (System.ServiceModel.FaultException fex)
                    {
                        messageLab1 = string.Concat(CONST_WARNING + "WebService() ", fex.FullTextException());
                        WsUpdate(fileConfig, CONST_WARNING, CONST_WARNING + "WebService() " + fex.FullTextException());
                    }
                    catch (DbUpdateConcurrencyException)
                    {
                        messageLab1 = CONST_WARNING + "BancoDadosConcorrencia() Ocorreu uma atualização ou exclusão no lote de arquivo gerado. Por este motivo foi removido da exportação.";
                        WsUpdate(fileConfig, CONST_WARNING, "BancoDadosConcorrencia() Ocorreu uma atualização ou exclusão no lote de arquivo gerado. Por este motivo foi removido da exportação.");
                    }
                    catch (Exception ex)
                    {
                        messageLab1 = CONST_WARNING + "ExceçãoGeral() " + ex.FullTextException();
                        WsUpdate(fileConfig, CONST_WARNING, CONST_WARNING + "ExceçãoGeral() " + ex.FullTextException());
                    }
                    finally
                    {
                        // Drops the one-character flag: "0WebService() …" becomes "WebService() …"
                        // with IsError true, and "1Sem registro…" becomes "Sem registro…" with
                        // IsError false.
                        messageLab2 = messageLab1.Substring(1, messageLab1.Count() - 1);

                        print.Message = messageLab2;
                        print.IsError = messageLab1.Substring(0, 1) == CONST_WARNING;

                        // After a failure this table's id file is deleted, so its rows are not
                        // stamped and are returned again as pending on a later run.
                        if (print.IsError && !string.IsNullOrEmpty(pathOf) && File.Exists(pathOf))
                            File.Delete(pathOf);

                        resume.Add(print);
                        // Tables that returned no rows go into the report list but not into the
                        // shared summary.
                        if (genericList != null && genericList.Count > 0)
                            Base.ResumeSynch.Add(new objResumeSynch
                            {
                                Date = DateTime.Now,
                                Description = print.Message + string.Format(" (ID: {0} - Tabela: {1} - Qtde Pacote: {2})", intLoop, ((EnumSynch)intLoop).GetTable(), genericList.Count),
                                Table = ((EnumSynch)intLoop).GetTable(),
                                TypeService = EnumTypeService.Export,
                                TypeInformation = messageLab1.Substring(0, 1) == CONST_WARNING ? EnumTypeImage.Error : EnumTypeImage.Information
                            });
                    }
                }

                #endregion

                TimeSpan timeEnd = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

                // On success the duration text, such as "00:02:25", is sent with no error message,
                // so the portal shows its default success text.
                WsUpdate(fileConfig, timeEnd.Subtract(timeStart).ToString(), null);
            }
            catch (Exception ex)
            {
                // Failures outside the per-table handling, such as missing configuration, the
                // token request or the company lookup, end here and are written to the event log.
                Log.WriteEntry(ex.FullTextException(), EventLogEntryType.Error);
                WsUpdate(fileConfig, CONST_WARNING, ex.FullTextException());
            }
            finally
            {
                // Runs on success and on failure alike, so the event-log report and the log file
                // are written even when the run stops early.
                Resources.CreateReportEventLog(EnumTypeService.Export, resume, Log);
                Resources.CreateLogFile(EnumTypeService.Export, Base.ResumeSynch);
            }
        }

        /// <summary>
        /// Pesquisa em todos os registros na pasta é realiza a atualização dos registro da sua integração pelo campo de STATUS (Stamp)
        /// </summary>
        /// <param name="model">Conexão do banco de dados que esta sendo exportado</param>
        private void ReadingFileStamp(DBModel model)
        {
            // Sorting by full path processes files by table-index prefix and then by timestamp.
            var files = Directory.GetFiles(PathIds, "*.csv", SearchOption.AllDirectories).OrderBy(a => a);
            foreach (var fileCSV in files)
            {
                // Takes the first three characters after the folder prefix, such as "007", to get
                // the EnumSynch index the file was written for.
                var typeFile = Convert.ToInt16(fileCSV.Replace(PathIds, string.Empty).Substring(0, 3));

                var reader = new StreamReader(fileCSV, Encode.GetEncodingFile(fileCSV));
                var fileContents = reader.ReadToEnd();
                reader.Close();

                var listIds = fileContents.Split(Char.Parse(Base.ConstDelSynch)).ToList();
                // Drops the last split piece. When the id text ends with the delimiter, for
                // example "A;B;", splitting gives A, B and an empty piece, and only A and B are
                // kept.
                listIds.RemoveAt(listIds.Count - 1);

                // If the file is empty no update runs, but the file is still deleted below.
                if (!string.IsNullOrEmpty(fileContents))
                {
                    // The table and column names are placed into the text with string.Format, and
                    // only the id value is sent as the parameter @p0.
                    var queryString = @"UPDATE [{0}] SET {1} = GETDATE() WHERE {2} = @p0";

                    //executa a alteração no banco de dados para deixar e faz a alteração dos registros exportados
                    foreach (var a in listIds.ToList())
                    {
                        //identifica é nescessário uma table especial
                        if (typeFile == (int)EnumSynch.Clientes)
                        {
                            var id = a.ToCpfCnpj();
                            model.Database.ExecuteSqlCommand(string.Format(queryString, EnumSynchAux.ClienteCF.GetTable(), CONST_NameColumnStamp, "CPF_CGC"), id);
                            model.Database.ExecuteSqlCommand(string.Format(queryString, EnumSynchAux.ClienteNF.GetTable(), CONST_NameColumnStamp, "CPF_CNPJ"), id);
                            model.Database.ExecuteSqlCommand(string.Format(queryString, ((EnumSynch)typeFile).GetTable(), CONST_NameColumnStamp, "CGC"), id);
                            model.Database.ExecuteSqlCommand(string.Format(queryString, ((EnumSynch)typeFile).GetTable(), CONST_NameColumnStamp, "CPF"), id);
                        }
                        else
                        {
                            // For purchase invoices, the header rows whose key appears in [Lista
                            // Entradas Combustíveis] under the exported Codigo are stamped as
                            // well, before the purchase table itself is stamped by its primary
                            // key.
                            if (typeFile == (int)EnumSynch.ComprasNf)
                            {
                                var queryCompras = @"UPDATE [{0}] SET {1} = GETDATE() WHERE {2} IN (SELECT Código_Entrada FROM [Lista Entradas Combustíveis] WHERE Codigo = @p0)";
                                model.Database.ExecuteSqlCommand(string.Format(queryCompras, EnumSynchAux.ComprasCab.GetTable(), CONST_NameColumnStamp, EnumSynchAux.ComprasCab.GetColumnPk()), a);
                            }

                            model.Database.ExecuteSqlCommand(string.Format(queryString, ((EnumSynch)typeFile).GetTable(), CONST_NameColumnStamp, ((EnumSynch)typeFile).GetColumnPk()), a);
                        }
                    }
                }

                File.Delete(fileCSV);
            }
        }

        /// <summary>
        /// Atualiza local banco de dados e mostra o resultado na tela
        /// </summary>
        /// <param name="model">DBContext</param>
        private void UpdateBd(DBModel model)
        {
            // Any failure, including the wrapped one from DataBase, is replaced with a generic
            // InvalidOperationException. IsUpdatedBd then stays false.
            try
            {
                var stringConnection = model.Database.Connection.ConnectionString;
                DataBase(ref stringConnection, EnumInterfaceOptionsBD.Update);

                IsUpdatedBd = true;
            }
            catch (Exception)
            {
                throw new InvalidOperationException("Não foi possivel atualizar o banco de dados local.");
            }
        }

        /// <summary>
        /// Scripts da Trigger que controla o STAMP (status) dos registro da Exportação PS MOBILE
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string Triggers()
        {
            var script = new StringBuilder();

            #region Triggers de EnumSynch

            // Entries without a trigger name are skipped. Entries flagged by GetIsAddTgrDel use
            // the delete-and-update template, which also takes the update filter and the service
            // name. All other entries use the update-only template.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTrigger()) && ((EnumSynch)intLoop).GetIsAddTgrDel())
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.TriggerDelAndUpdt,
                        ((EnumSynch)intLoop).GetTrigger(),
                        ((EnumSynch)intLoop).GetTable(),
                        ((EnumSynch)intLoop).GetColumnPk(),
                        CONST_NameColumnStamp,
                        ((EnumSynch)intLoop).GetFilterTriggerUpdt(), "FenteDex.SynchService"));
                else if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTrigger()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.TriggerUpdt,
                        ((EnumSynch)intLoop).GetTrigger(),
                        ((EnumSynch)intLoop).GetTable(),
                        ((EnumSynch)intLoop).GetColumnPk(),
                        CONST_NameColumnStamp));
            #endregion

            #region Triggers de EnumSynchAux

            // Builds the same trigger scripts for the EnumSynchAux tables, such as the client and
            // purchase-header tables that ReadingFileStamp also stamps.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynchAux)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynchAux)intLoop).GetTrigger()) && ((EnumSynchAux)intLoop).GetIsAddTgrDel())
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.TriggerDelAndUpdt,
                        ((EnumSynchAux)intLoop).GetTrigger(),
                        ((EnumSynchAux)intLoop).GetTable(),
                        ((EnumSynchAux)intLoop).GetColumnPk(),
                        CONST_NameColumnStamp,
                        ((EnumSynchAux)intLoop).GetFilterTriggerUpdt(), "FenteDex.SynchService"));
                else if (!string.IsNullOrEmpty(((EnumSynchAux)intLoop).GetTrigger()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.TriggerUpdt,
                        ((EnumSynchAux)intLoop).GetTrigger(),
                        ((EnumSynchAux)intLoop).GetTable(),
                        ((EnumSynchAux)intLoop).GetColumnPk(),
                        CONST_NameColumnStamp));

            #endregion

            return script.ToString();
        }

        /// <summary>
        /// Scripts para adicionar as colunas de STAMP (status) 
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string AddColumns()
        {
            var script = new StringBuilder();

            // Adds the stamp column to every EnumSynch and EnumSynchAux entry that has a table
            // name. Entries without one are skipped.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.AddColumns, ((EnumSynch)intLoop).GetTable(), CONST_NameColumnStamp));

            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynchAux)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynchAux)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.AddColumns, ((EnumSynchAux)intLoop).GetTable(), CONST_NameColumnStamp));

            return script.ToString();
        }

        /// <summary>
        /// Scripts para adicionar index para as colunas de STAMP (status) 
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string AddIndexColumns()
        {
            var script = new StringBuilder();

            // Creates the stamp index only for EnumSynch tables, using the fixed index name for
            // each table.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.AddIndexColumns, ((EnumSynch)intLoop).GetTable(), CONST_NameColumnStamp, CONST_NameIndexColumnStamp));

            return script.ToString();
        }

        /// <summary>
        /// Scripts para adicionar coluna de id interno (SynchID) no registro quando é necessario criar esse controle
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string AddSynchID()
        {
            var script = new StringBuilder();

            // Adds the Synch_ID column only to entries whose IsCreateID returns true.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (((EnumSynch)intLoop).IsCreateID())
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.AddSynchID, ((EnumSynch)intLoop).GetTable(), "Synch_ID"));

            return script.ToString();
        }

        /// <summary>
        /// Scripts para limpar os registros em formação da subida dos arquivo para SQL ficaram presos e não foram tratados
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string UpdateClearStamp()
        {
            var script = new StringBuilder();

            // Uses the StampUpdateClear template on the stamp column of every EnumSynch table that
            // has a table name.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.StampUpdateClear, ((EnumSynch)intLoop).GetTable(), CONST_NameColumnStamp));

            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir a TRIGGER de STAMP (status)
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyTriggers_001()
        {
            var script = new StringBuilder();

            // Drops only the triggers whose names come from EnumSynch; the EnumSynchAux triggers
            // are not included here.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTrigger()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropTrigger_001, ((EnumSynch)intLoop).GetTrigger()));

            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir o INDEX de STAMP (status)
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyIndexs_002()
        {
            var script = new StringBuilder();

            // Index removal covers both enums, matching the same fixed index name on each table.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropIndex_002, ((EnumSynch)intLoop).GetTable(), CONST_NameIndexColumnStamp));

            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynchAux)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynchAux)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropIndex_002, ((EnumSynchAux)intLoop).GetTable(), CONST_NameIndexColumnStamp));

            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir a COLUNA de STAMP (status)
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyColumns_003()
        {
            var script = new StringBuilder();

            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropColumn_003, ((EnumSynch)intLoop).GetTable(), CONST_NameColumnStamp));

            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir a TRIGGER do Último script da Exportação PS Mobile
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyPSLastTriggers_001()
        {
            // Drops 17 triggers with fixed names ending in _UpdatePS, each followed by a GO batch
            // separator. These names do not come from the enum.
            var script = "DROP TRIGGER [dbo].[_BoletimDeCaixa_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Cartao_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Cheque_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Cliente_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_ClienteCfn_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_ClienteNF_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Empresa_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Funcionarios_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Pagar_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Produtos_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Receber_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Vendas_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_Automacao_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_L023_Descarga_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_EntradasCombustiveis_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_ListaEntradasCombustiveis_UpdatePS] \nGO \n" +
                         "DROP TRIGGER[dbo].[_T001_MeiosDePagtoUtilizadosNaECF_UpdatePS] \nGO \n";
            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir o INDEX do Último script da Exportação PS Mobile
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyPSLastIndexsGuidID_002()
        {
            var script = new StringBuilder();

            // Uses the DropIndexsGuidID_004 template with the SynchPS_ID column for each EnumSynch
            // table.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropIndexsGuidID_004, ((EnumSynch)intLoop).GetTable(), "SynchPS_ID"));

            return script.ToString();
        }

        /// <summary>
        /// Scripo para destruir a COLUNA do Último script da Exportação PS Mobile
        /// </summary>
        /// <returns>Retorna string scripts</returns>
        private string DestroyPSLastColumnsGuidID_003()
        {
            var script = new StringBuilder();

            // Reuses the column-drop template, this time with the SynchPS_ID column instead of the
            // stamp column.
            for (var intLoop = 0; intLoop < Enum.GetValues(typeof(EnumSynch)).Length; intLoop++)
                if (!string.IsNullOrEmpty(((EnumSynch)intLoop).GetTable()))
                    script.AppendLine(string.Format(FenteDex.SynchService.ViewModel.Properties.Resources.DropColumn_003, ((EnumSynch)intLoop).GetTable(), "SynchPS_ID"));

            return script.ToString();
        }

        /// <summary>
        /// Informa o publico da execução da sincronização pelo WEBSERVICE
        /// </summary>
        /// <param name="fileConfig">Configurações do XML</param>
        /// <param name="timeSync">Tempo de sincronização</param>
        /// <param name="eventLog">Enviar a menssagem de erro quando tem alguma falha</param>
        private void WsPortalUpdate(SettingConfig_SS fileConfig, string timeSync, string eventLog = null)
        {
            // Every failure is caught and written to the event log, so reporting to the portal
            // never stops or fails an export.
            try
            {
                // If no error text is given, the default success message is sent, and an empty
                // time becomes "0". The assembly version is included with the report.
                var fenteDexUpdatePortal = new PortalServiceInfo
                {
                    Usuario = fileConfig.SettingWsUser,
                    MensagemTSPS = !string.IsNullOrEmpty(eventLog) ? eventLog : "Portal em funcionamento com Sucesso!",
                    DataInicio = fileConfig.SettingWsDateInitial,
                    TempoSincronizacao = !string.IsNullOrEmpty(timeSync) ? timeSync : "0",
                    VersaoTSPS = string.Format(Assembly.GetExecutingAssembly().GetName().Version.ToString())
                };

                // Posts to the fixed PortalLog route on the admin portal URL with an empty token.
                RestHelper.PostResponse<dynamic>(fileConfig.SettingWsPortalAdmin, "/api/TechAdmin/PortalLog", fenteDexUpdatePortal, "");

                Log.WriteEntry("Informações atualizadas com sucesso via WEBSERVICE", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullTextException(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Informa o publico da execução da sincronização pelo WEBSERVICE
        /// </summary>
        /// <param name="fileConfig">Configurações do XML</param>
        /// <param name="timeSync">Tempo de sincronização</param>
        /// <param name="eventLog">Enviar a menssagem de erro quando tem alguma falha</param>
        private void WsUpdate(SettingConfig_SS fileConfig, string timeSync, string eventLog = null)
        {
            // Only the DashBoard integration type reports to the portal; for any other type this
            // call does nothing.
            var typeInt = fileConfig.LocalTypeIntegration;

            if (typeInt == (int)Resources.TypeService.DashBoard)
                WsPortalUpdate(fileConfig, timeSync, eventLog);
        }

        #region Querys SQL

        /// <summary>
        /// Sends the loop index to the query for that table. Each query returns its rows and writes
        /// their ids into the ref string for the CSV file. Clientes and Tanques do not take the
        /// start date, and any other index returns null.
        /// </summary>
        public IList<dynamic> ChoiceGetRegister(DBModel model, ref string ids, int idRegister, DateTime DateInitial)
        {
            switch (idRegister)
            {
                case (int)EnumSynch.Empresas:
                    return Empresas(model, ref ids, DateInitial);
                case (int)EnumSynch.Clientes:
                    return Clientes(model, ref ids);
                case (int)EnumSynch.Funcionarios:
                    return Funcionarios(model, ref ids, DateInitial);
                case (int)EnumSynch.Produtos:
                    return Produtos(model, ref ids, DateInitial);
                case (int)EnumSynch.Tanques:
                    return Tanques(model, ref ids);
                case (int)EnumSynch.Vendas:
                    return Vendas(model, ref ids, DateInitial);
                case (int)EnumSynch.AReceber:
                    return AReceber(model, ref ids, DateInitial);
                case (int)EnumSynch.APagar:
                    return APagar(model, ref ids, DateInitial);
                case (int)EnumSynch.Cheques:
                    return Cheques(model, ref ids, DateInitial);
                case (int)EnumSynch.Cartoes:
                    return Cartoes(model, ref ids, DateInitial);
                case (int)EnumSynch.Balancete:
                    return Balancete(model, ref ids, DateInitial);
                case (int)EnumSynch.Automacao:
                    return Automacao(model, ref ids, DateInitial);
                case (int)EnumSynch.Descargas:
                    return Descargas(model, ref ids, DateInitial);
                case (int)EnumSynch.ComprasNf:
                    return ComprasNf(model, ref ids, DateInitial);
                case (int)EnumSynch.Dinheiro:
                    return Dinheiro(model, ref ids, DateInitial);
                case (int)EnumSynch.Grupos:
                    return Grupo(model, ref ids, DateInitial);
                case (int)EnumSynch.Planos:
                    return PlanoDeConta(model, ref ids, DateInitial);
                default:
                    return null;
            }
        }
        #endregion
    }
}
