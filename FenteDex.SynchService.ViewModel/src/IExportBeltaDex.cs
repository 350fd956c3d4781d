/*
 * Exports local point-of-sale records to a web service, one synchronization key at a time, and
 * maintains the SQL Server objects that track what has already been sent. UpdateDB runs DataBase
 * once per instance, which adds stamp and Synch_ID columns, triggers and indexes using the per-key
 * script builders; DataBase can also rebuild the stamps or remove all of these objects. Export
 * walks every EnumSynch key and gets a batch plus a delimited id string from ChoiceGetRegister. It
 * writes the ids to a CSV under PathIds, posts the batch, and then calls ReadingFileStamp to stamp
 * or delete the sent rows and remove the CSV. Each key adds a report record, and an entry in the
 * shared Base.ResumeSynch list when it had rows, and both are written out at the end of every run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        #region
        /// <summary>
        /// Set only after UpdateBd succeeds, so UpdateDB runs the schema script at most once per
        /// instance, while a failed attempt is tried again on the next call.
        /// </summary>
        private bool IsUpdatedBd = false;

        /// <summary>
        /// Backing field for Log, created on first read and kept for the life of the instance.
        /// </summary>
        private System.Diagnostics.EventLog _log = null;

        private const int TakeMax = 50;
        //configuração de Nome de coluna para o controle da SINCRONIZAÇÃO (EXPORT)
        private const string CONST_NameColumnStamp = "SynchExport_Stamp";
        //configuração de Nome de Index de coluna para o controle da SINCRONIZAÇÃO (IMPORT)
        private const string CONST_NameIndexColumnStamp = "Idx_SynchExport_Stamp";
        #endregion

        #region [ Properties ]
        /// <summary>
        /// One entry per EnumSynch value, built from the indexes 0 to count-1. Like every loop in
        /// this class, this relies on EnumSynch values being contiguous and starting at 0.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> _enumList = new List<Enum>();
                for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
                {
                    _enumList.Add((EnumSynch)i);
                }

                return _enumList;
            }
        }

        /// <summary>
        /// Folder in the user's temp path where the id CSVs wait between a successful post and
        /// their stamping.
        /// </summary>
        private string PathIds
        {
            get
            {
                // The trailing separator matters: ReadingFileStamp removes this exact prefix from
                // each full file path to reach the bare file name and its three-digit key prefix.
                return Path.Combine(Path.GetTempPath(), "TSSS_IDs" + Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Creates the event source on first use. Its source name combines a fixed label with the
        /// Export service type's string value, and it writes into the "SS - FenteDex" log.
        /// </summary>
        private System.Diagnostics.EventLog Log
        {
            get
            {
                //Cria o log caso não exista.
                if (_log == null)
                {
                    // Creating the source happens only when the log itself is missing. On later
                    // reads the cached _log is returned without repeating the check.
                    if (!System.Diagnostics.EventLog.Exists("SS - FenteDex"))
                        System.Diagnostics.EventLog.CreateEventSource(new System.Diagnostics.EventSourceCreationData(string.Format("{0} [{1}]",
                            "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()), "SS - FenteDex"));

                    _log = new System.Diagnostics.EventLog("SS - FenteDex", Environment.MachineName
                        , string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()));
                    // Not every environment allows changing the overflow policy. Swallowing
                    // NotSupportedException lets logging go on with the default policy.
                    try { _log.ModifyOverflowPolicy(System.Diagnostics.OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }
                return _log;
            }
            set
            {
                _log = value;
            }
        }

        #endregion

        public IExportBeltaDex()
        {
        }

        #region[ DataBase ]
        /// <summary>
        /// Entry point for schema preparation before exports. The check below means the DDL runs
        /// once per instance, not once per call.
        /// </summary>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
            DBModel model = new DBModel();

            //Chama atualizacao de tabelas e campos do banco de dados local,
            //no caso adicionado um campo timestamp nas tabelas dos registros para importação.
            if (!IsUpdatedBd)
            {
                // Any failure inside comes back as an InvalidOperationException and leaves
                // IsUpdatedBd false.
                UpdateBd(model);
            }
        }
        #endregion

        #region [DataBase()]
        /// <summary>
        /// Builds one SQL script for the chosen option and, when a connection string is given, runs
        /// it. On return, stringConnection holds the script text instead of the connection string,
        /// so callers must pass a copy they no longer need.
        /// </summary>
        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
            try
            {
                StringBuilder _build = new StringBuilder();
                // An option outside these three leaves the script empty. With a connection string,
                // the empty script is still passed to ExecuteScript.
                switch (options)
                {
                    // The order matters: the stamp and Synch_ID columns must exist before the
                    // triggers that write them and the indexes built on them.
                    case Resources.EnumInterfaceOptionsBD.Update:
                        //1. Adicionar as Colunas
                        _build.AppendLine(AddColumns());
                        //2. Preencher as Colunas adicionadas
                        _build.AppendLine(AddSynchID());
                        //3. Adicionar Triggers 
                        _build.AppendLine(Triggers());
                        //4. Adicionar Index nas colunas 
                        _build.AppendLine(AddIndexColumns());
                        break;
                    case Resources.EnumInterfaceOptionsBD.ClearStamp:
                        //1. Reprocessa os Stamps
                        _build.AppendLine(UpdateClearStamp());
                        break;
                    // Removal runs in the opposite order. Triggers go first, so nothing writes the
                    // columns while they are dropped, and indexes are dropped before their
                    // columns, because SQL Server refuses to drop an indexed column.
                    case Resources.EnumInterfaceOptionsBD.Destroy:
                        //1. Deleta as Triggers 
                        _build.AppendLine(DestroyTriggers_001());
                        //2. Deleta os Indexs  
                        _build.AppendLine(DestroyIndexs_002());
                        //3. Deleta as Colunas da Sinc 
                        _build.AppendLine(DestroyColumns_003());
                        //4. Deleta os Indexs do Synch_ID
                        _build.AppendLine(DestroyIndexsGuidID_004());
                        //5. Deleta as Colunas do Synch_ID
                        _build.AppendLine(DestroyColumnsGuidID_005());
                        break;
                }

                // With no connection string, nothing is executed and the method only returns the
                // generated script through the ref parameter.
                if (!string.IsNullOrEmpty(stringConnection))
                {
                    //Cria conexão com o banco de dados, para efetuar a manipulação.
                    SqlConnection connection = new SqlConnection(stringConnection);
                    connection.Open();
                    Resources.ExecuteScript(_build.ToString(), connection);
                    connection.Dispose();
                    connection.Close();
                }

                // Reached only after a successful execution or when nothing was executed, so the
                // ref value holds the script only in those cases.
                stringConnection = _build.ToString();
            }
            catch (SqlException sqlExc)
            {
                // Both handlers rethrow as a plain Exception that keeps only the message, so
                // callers lose the SqlException type, its error numbers and the stack trace.
                throw new Exception(sqlExc.Message);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }
        #endregion

        #region [Export()]
        /// <summary>
        /// Runs one full export pass. Config validation and the company lookup can fail the whole
        /// pass. After that, each key gets its own try block, so a failure on one key is recorded
        /// and the loop moves on to the next.
        /// </summary>
        public void Export(SettingConfig_SS fileConfig)
        {
            string retorno = string.Empty;
            string temp_files = string.Empty;

            List<objPrintReport> _ListPrintReport = new List<objPrintReport>();

            try
            {
                // A single context serves every key's query and the stamp updates made by
                // ReadingFileStamp.
                DBModel model = new DBModel();

                #region [Validations]

                //Verificação dos parametros do config.ini
                if (string.IsNullOrEmpty(fileConfig.SettingRpWsExport))
                    throw new InvalidOperationException("Serviço sem parametrização de URL do WebService de Exportação para busca dos registros.");
                else if (string.IsNullOrEmpty(fileConfig.SettingRpDataBase) || string.IsNullOrEmpty(fileConfig.SettingRpServer) || string.IsNullOrEmpty(fileConfig.SettingRpPassword) || string.IsNullOrEmpty(fileConfig.SettingRpUserId))
                    throw new InvalidOperationException("Serviço sem parametrização de Banco de Replicação para a Exportação de busca dos registros.");

                //Configuração inicial, verificação de Empresa do CNPJ configurado, e retorna o nome da conexão
                string _entityName = Resource_BeltaDex.ValidationsCompanie(model, fileConfig);

                #endregion [Validations]

                //Remove logs em memória referente à Sincronização de Exportação para ser contabilizada uma nova execução do serviço.
                Base.ResumeSynch.RemoveAll(p => p.TypeService == Resources.EnumTypeService.Export);

                //Verifica se existe o Diretório de armazenamento dos Logs. Se nao existir, será criado automaticamente.
                Resources.CreatePath(PathIds, true);

                //Importa os itens de bancos de acordo com a ordem de Enumiração
                for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
                {
                    //PASSO 1.1 - Busca registros do banco de dados.
                    IList listReturn = null;
                    // Reset on every key so that a failure can only delete the CSV written for the
                    // current key.
                    string ids = "";
                    string message = string.Empty;
                    temp_files = string.Empty;

                    // One report row per key. Passo1 to Passo3 move from "N" to "S" as the CSV is
                    // written, the post succeeds and the stamping finishes, so the row shows how
                    // far the key got.
                    objPrintReport record = new objPrintReport();
                    record.id = enumSynchKey;
                    record.NameDisplay = Enumerator.GetDisplay((EnumSynch)enumSynchKey);
                    #region Passos
                    record.Passo1 = "N";
                    record.Passo2 = "N";
                    record.Passo3 = "N";
                    #endregion

                    try
                    {
                        // The called method fills ids by reference with the delimited primary keys
                        // of the returned rows. These feed the CSV that is later used for
                        // stamping.
                        listReturn = ChoiceGetRegister(model, ref ids, enumSynchKey);

                        record.QtdeRegistros = listReturn.Count;

                        // An empty batch skips the CSV, the post and the stamping, and counts as a
                        // success with a "no records" message.
                        if (listReturn.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ids))
                            {
                                // The name is the key padded to three digits plus a minute-level
                                // time stamp, for example "007_" followed by yyMMddHHmm for key 7.
                                // ReadingFileStamp parses the first three characters back into the
                                // key.
                                temp_files = Path.Combine(PathIds, enumSynchKey.ToString("000") + "_" + DateTime.Now.ToString("yyMMddHHmm") + ".csv");

                                // The file is written before the post, so the ids survive if the
                                // process stops during the call. Any such leftover CSV is picked
                                // up by the next ReadingFileStamp.
                                using (StreamWriter writer = new StreamWriter(temp_files))
                                {
                                    writer.WriteLine(ids);
                                }

                                record.Passo1 = "S";
                            }

                            // The connection-string name sent to the service combines "DBModel"
                            // with the entity name returned by ValidationsCompanie.
                            ResultServiceInfo send = new ResultServiceInfo { ConnectionStringName = "DBModel" + _entityName, Result = listReturn };
                            // Executar os métodos de chamadas dos serviços
                            RestHelper.PostResponse<ResultServiceInfo>(fileConfig.SettingRpWsExport, Enumerator.GetWS((EnumSynch)enumSynchKey), send, "", false, IsThrowError: true);

                            // Reached only when PostResponse did not throw, since IsThrowError is
                            // set to true.
                            record.Passo2 = "S";
                            // Stamps or deletes the rows for every CSV in the folder, not only the
                            // one just written, including files left over from earlier runs. Each
                            // processed file is then deleted.
                            ReadingFileStamp(model);
                            record.Passo3 = "S";

                            // The first character of every message is a status flag: "1" means
                            // success and "0" means error. The finally block strips it into
                            // IsError and Message.
                            message = string.Format("1Exportado pacote com Sucesso!");
                        }
                        else
                        {
                            message = "1Sem registro para ser Exportado!";
                        }
                    }
                    catch (WebException ex)
                    {
                        //No WCF usar essa rotina, para caso der problema de config do WCF => Ativar o Diagnóstico do Serviço para gerar log em Exportar.sys.svclog
                        if (ex.Response != null)
                        {
                            // For an HTTP error, the status code, the status description and the
                            // full response body go into the message, so the server-side error
                            // shows up in the report.
                            using (System.Net.WebResponse response = ex.Response)
                            {
                                StringBuilder sbLog = new StringBuilder();

                                var httpResponse = (HttpWebResponse)response;
                                var fileResponse = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8);

                                // The "0" prefix marks this key as failed. In the finally block,
                                // that deletes the CSV so these ids are not stamped as sent.
                                message = string.Format("0WebService() Status: {0}\nStatusDescrição: {1}\nErro: {2}", httpResponse.StatusCode, httpResponse.StatusDescription, fileResponse.ReadToEnd());
                            }
                        }
                        else
                            message = "0WebService() Erro: Erro não catalogado do WebException.";
                    }
                    catch (FaultException fex)
                    {
                        message = "0WebService() " + fex.Message;
                    }
                    catch (DbUpdateConcurrencyException upc)
                    {
                        // The caught exception is not used. Only this fixed text reaches the
                        // report, prefixed with "0".
                        message = "0BancoDadosConcorrencia() Ocorreu uma atualização ou exclusão no lote de arquivo gerado. Por este motivo foi removido da importação.";
                    }
                    catch (Exception ex)
                    {
                        message = "0ExceçãoGeral() " + ex.Message;
                    }
                    finally
                    {
                        // Drops the status flag character. For example, "1Sem registro para ser
                        // Exportado!" becomes "Sem registro para ser Exportado!".
                        record.Message = message.Substring(1, message.Count() - 1);
                        // This flag drives both the CSV deletion below and the image type of the
                        // summary entry.
                        record.IsError = message.Substring(0, 1) == "0";

                        // When a key fails, its CSV is removed so ReadingFileStamp never marks
                        // those rows as sent, and the same rows are selected again on a later run.
                        if (record.IsError && !string.IsNullOrEmpty(temp_files))
                            if (System.IO.File.Exists(temp_files))
                                System.IO.File.Delete(temp_files);

                        _ListPrintReport.Add(record);

                        // Keys that returned no rows, or that failed before a list was obtained,
                        // get a report row but no entry in the shared summary.
                        if (listReturn != null && listReturn.Count > 0)
                            Base.ResumeSynch.Add(new objResumeSynch()
                            {
                                Date = DateTime.Now,
                                Description = record.Message + " (ID: " + enumSynchKey + " - Tabela: " + Enumerator.GetTable((EnumSynch)enumSynchKey)
                                   + " - Qtde Pacote: " + listReturn.Count + ")",
                                Table = Enumerator.GetTable((EnumSynch)enumSynchKey),
                                TypeService = Resources.EnumTypeService.Export,
                                TypeInformation = (message.Substring(0, 1) == "0" ? Resources.EnumTypeImage.Problem : Resources.EnumTypeImage.Complete)
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-key blocks reach this handler, such as config
                // validation, the company lookup or creating the folder. They end the pass early.
                Log.WriteEntry(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                //Gerar Email de Exportação de Registros
                Resources.CreateReportEventLog(Resources.EnumTypeService.Export, _ListPrintReport, Log);

                //Gerar arquivo de LOG de uma execução completa exportação
                Resources.CreateLogFile(Resources.EnumTypeService.Export, Base.ResumeSynch);
            }
        }
        #endregion

        #region[ ReadingFileStamp ]
        /// <summary>
        /// Marks the rows listed in every pending id CSV as exported, then deletes each file. Files
        /// are handled in name order, so lower key prefixes go first, and for the same key older
        /// time stamps come before newer ones.
        /// </summary>
        private void ReadingFileStamp(DBModel model)
        {
            // AllDirectories also returns files in subfolders, whose names after the PathIds
            // prefix would start with a folder name and not a key.
            List<string> _temp_files = Directory.GetFiles(PathIds, "*.csv", SearchOption.AllDirectories)
                .OrderBy(a => a)
                .ToList();

            // An exception here (a bad prefix, a SQL error) stops the loop. The current file and
            // any later ones stay on disk and are processed again on the next call.
            foreach (string _temp_file in _temp_files)
            {
                //1o.validar o sucesso do envio a partir da configuração de nome do arquivo prefixado coma  a numeração do controle da configuração { 0 - última listagem }
                Int16 numConfigReceiveSendData = Convert.ToInt16(_temp_file.Replace(PathIds, string.Empty).Substring(0, 3));

                //2o.realizando a leitura dos dados enviados que serão exportados no arquivo
                StreamReader fileReader = new StreamReader(_temp_file, Encode.GetEncodingFile(_temp_file));
                // The encoding is detected per file before reading, not assumed.
                string ids = fileReader.ReadToEnd();
                fileReader.Close();
                // The id string is expected to end with the delimiter, so splitting "12;15;" gives
                // "12", "15" and an empty last entry, and the RemoveAt below drops that empty
                // entry.
                List<string> lstIdsSended = ids.Split(char.Parse(Base.ConstDelSynch)).ToList();
                //O ultimo registro é vazio em sua última posição, será removido.
                lstIdsSended.RemoveAt(lstIdsSended.Count - 1);

                //3.atualizando a base de dados com a sincronização enviada
                if (!string.IsNullOrEmpty(ids))
                {
                    // The comparison is numeric against the auxiliary enum. Any file whose prefix
                    // equals KeepRegisters takes this branch, whatever EnumSynch key wrote it.
                    if (numConfigReceiveSendData == (int)EnumSynchAux.KeepRegisters)//Configuração reservada no Enum, para realizar ações do 0último registro = (KeepRegisters = 0)
                    {
                        #region [ KeepRegisters ]

                        // For this configuration, each sent id removes its row from the
                        // synchronized-movement table instead of stamping it. Each id is a
                        // separate parameterized statement.
                        string vStrSqlStampUpdate = "DELETE FROM [S023_Movimentacao_Sincronizada] WHERE S023_Id = @p0";
                        foreach (var id in lstIdsSended.ToList())
                        {
                            model.Database.ExecuteSqlCommand(vStrSqlStampUpdate, id);
                        }

                        #endregion [ KeepRegisters ]
                    }
                    else
                    {
                        #region [ Registros de Sincronização ]

                        // The table and key column come from the key's enumerator metadata and are
                        // formatted into the text. Only the id value is passed as the parameter
                        // @p0. The stamp is set to the database server's current time.
                        string vStrSqlStampUpdate = "UPDATE [{0}] SET {1} = GETDATE() WHERE {2} = @p0";
                        foreach (var id in lstIdsSended.ToList())
                        {
                            // This call sits inside the loop, so the trigger is switched off and
                            // back on around every single id, not once per file.
                            ModifyTriggerBD(model, false, numConfigReceiveSendData);//Desativar as trigger
                            try
                            {
                            model.Database.ExecuteSqlCommand(
                                string.Format(vStrSqlStampUpdate,
                                Enumerator.GetTable((EnumSynch)numConfigReceiveSendData)
                                , CONST_NameColumnStamp
                                , Enumerator.GetColumnPk((EnumSynch)numConfigReceiveSendData))
                                , id
                            );
                            }
                            finally
                            {
                                // The finally block re-enables the trigger even when the update
                                // throws. This keeps a failed stamp from leaving the trigger
                                // disabled.
                                ModifyTriggerBD(model, true, numConfigReceiveSendData);//Ativar as trigger
                            }
                        }

                        #endregion [ Registros de Sincronização ]
                    }
                }

                //EXCLUI OS ARQUIVOS QUE FORAM RECEBIDOS PELO FENTEDEX
                File.Delete(_temp_file);
            }
        }
        #endregion

        /// <summary>
        /// Only SaldoPrincipalTanques has an action: it enables or disables one named trigger on
        /// the Tanques table. Every other key is a no-op, so the calls in ReadingFileStamp cost
        /// nothing for them.
        /// </summary>
        private void ModifyTriggerBD(DBModel model, bool isEnable, int idRegistro)
        {
            // Placeholder {0} becomes ENABLE or DISABLE, which gives a complete SQL Server ENABLE
            // TRIGGER or DISABLE TRIGGER statement.
            string vStrSqlStampUpdate = "{0} TRIGGER __Tanques_Update_ProdutoLink ON Tanques";
            switch (idRegistro)
            {
                case (int)EnumSynch.SaldoPrincipalTanques:
                    model.Database.ExecuteSqlCommand(string.Format(vStrSqlStampUpdate, (isEnable ? "ENABLE" : "DISABLE")));
                    break;
            }
        }

        /// <summary>
        /// Runs the Update script against the same database the EF context uses.
        /// </summary>
        private void UpdateBd(DBModel model)
        {
            try
            {
                // A local copy is passed by reference, because DataBase overwrites the ref value
                // with the generated script.
                string pdvConnectionString = model.Database.Connection.ConnectionString;
                DataBase(ref pdvConnectionString, Resources.EnumInterfaceOptionsBD.Update);
                IsUpdatedBd = true;
            }
            catch (Exception)
            {
                // The original exception, including any SQL error text, is dropped. Only this
                // fixed message reaches the caller.
                throw new InvalidOperationException("Não foi possivel atualizar o banco de dados local.");
            }
        }

        #region [ ScriptDatabufferPackage ]

        #region [ Triggers ]
        /// <summary>
        /// Builds one CREATE script per key that names a trigger. Keys without a trigger name add
        /// nothing.
        /// </summary>
        private string Triggers()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                // Keys flagged by GetIsAddTgrDel use the combined delete-and-update template with
                // a filter; the others use the update-only template.
                if (!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)enumSynchKey)) && Enumerator.GetIsAddTgrDel((EnumSynch)enumSynchKey))
                {
                    //DEL
                    string vStrCnfTriggerDelAndUpdt = Properties.Resources.TriggerDelAndUpdt.Replace("{4}"
                        , Enumerator.GetFilterTriggerUpdt((EnumSynch)enumSynchKey));

                    // The filter is placed into the template with Replace before string.Format
                    // runs, so its text is formatted too: any brace sequences in it are read as
                    // format items. Arguments 0 to 5 are the trigger, table, primary key, stamp
                    // column, filter and a fixed service name.
                    builder.AppendLine(string.Format(vStrCnfTriggerDelAndUpdt
                        , Enumerator.GetTrigger((EnumSynch)enumSynchKey)
                        , Enumerator.GetTable((EnumSynch)enumSynchKey)
                        , Enumerator.GetColumnPk((EnumSynch)enumSynchKey)
                        , CONST_NameColumnStamp
                        , Enumerator.GetFilterTriggerUpdt((EnumSynch)enumSynchKey)
                        , "FenteDex.SynchService"));
                }
                else if (!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)enumSynchKey)))
                {
                    // The update-only template takes four arguments: trigger, table, primary key
                    // and stamp column.
                    string vStrCnfTriggerUpdt = Properties.Resources.TriggerUpdt;

                    builder.AppendLine(string.Format(vStrCnfTriggerUpdt
                        , Enumerator.GetTrigger((EnumSynch)enumSynchKey)
                        , Enumerator.GetTable((EnumSynch)enumSynchKey)
                        , Enumerator.GetColumnPk((EnumSynch)enumSynchKey)
                        , CONST_NameColumnStamp));
                }
            }

            return builder.ToString();
        }
        #endregion

        #region [AddColumns]
        /// <summary>
        /// Adds the stamp column to every key that has a table name. Keys with an empty table name
        /// are skipped.
        /// </summary>
        private string AddColumns()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                // The AddColumns template gets the table in {0} and the stamp column name in {1}.
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.AddColumns
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), CONST_NameColumnStamp));
            }
            return builder.ToString();
        }
        #endregion

        #region [AddIndexColumns]
        /// <summary>
        /// Adds two kinds of index: the stamp-column index for every named table, and a Synch_ID
        /// index for tables flagged IsCreateID.
        /// </summary>
        private string AddIndexColumns()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.AddIndexColumns,
                        Enumerator.GetTable((EnumSynch)enumSynchKey), CONST_NameColumnStamp, CONST_NameIndexColumnStamp));

                //Configura o Index para alimentar a Synch_ID
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey))
                    && Enumerator.IsCreateID((EnumSynch)enumSynchKey))
                    builder.AppendLine(string.Format(Properties.Resources.AddIndexGuid
                       , Enumerator.GetTable((EnumSynch)enumSynchKey), "Synch_ID", "idxSynch_ID"));
            }

            // Auxiliary tables only get the Synch_ID index, never a stamp index, because they are
            // not exported by key.
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynchAux)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)enumSynchKey))
                    && Enumerator.IsCreateID((EnumSynchAux)enumSynchKey))
                    builder.AppendLine(string.Format(Properties.Resources.AddIndexGuid
                       , Enumerator.GetTable((EnumSynchAux)enumSynchKey), "Synch_ID", "idxSynch_ID"));
            }

            return builder.ToString();
        }
        #endregion

        #region [AddSynchID]
        /// <summary>
        /// Adds and fills the Synch_ID column for tables flagged IsCreateID. A table must also have
        /// a primary-key column name to be included.
        /// </summary>
        private string AddSynchID()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (Enumerator.IsCreateID((EnumSynch)enumSynchKey)
                    && !string.IsNullOrEmpty(Enumerator.GetColumnPk((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.AddSynchID
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), "Synch_ID"));
            }

            //Configura os demais itens que não estão utilizando interface 1
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynchAux)).Length; enumSynchKey++)
            {
                // Same rule applied to the auxiliary enum, whose tables are not walked by the
                // export loop.
                if (Enumerator.IsCreateID((EnumSynchAux)enumSynchKey)
                    && !string.IsNullOrEmpty(Enumerator.GetColumnPk((EnumSynchAux)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.AddSynchID
                        , Enumerator.GetTable((EnumSynchAux)enumSynchKey), "Synch_ID"));
            }
            return builder.ToString();
        }
        #endregion

        #region [UpdateClearStamp]
        /// <summary>
        /// Emits the stamp-reset statement for every named table. It runs only under the ClearStamp
        /// option.
        /// </summary>
        private string UpdateClearStamp()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.StampUpdateClear
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), CONST_NameColumnStamp));
            }
            return builder.ToString();
        }
        #endregion

        #region [Destroy]
        /// <summary>
        /// Drops every trigger named by a key. This matches the keys that Triggers could create.
        /// </summary>
        private string DestroyTriggers_001()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropTrigger_001, Enumerator.GetTrigger((EnumSynch)enumSynchKey)));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Drops the stamp index for each named table. It also drops the Synch_ID index for every
        /// named table, whether or not IsCreateID was set for it.
        /// </summary>
        private string DestroyIndexs_002()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropIndex_002
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), CONST_NameIndexColumnStamp));
                //Destroi os Indexes de Synch_ID
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropIndex_002
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), "idxSynch_ID"));
            }

            // Auxiliary tables only drop the Synch_ID index, since they never received a stamp
            // index.
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynchAux)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropIndex_002
                        , Enumerator.GetTable((EnumSynchAux)enumSynchKey), "idxSynch_ID"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Drops the stamp column from each named EnumSynch table.
        /// </summary>
        private string DestroyColumns_003()
        {
            StringBuilder builder = new StringBuilder();
            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropColumn_003
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), CONST_NameColumnStamp));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Emits the Synch_ID-related drop template for each named table in both enums.
        /// </summary>
        private string DestroyIndexsGuidID_004()
        {
            StringBuilder builder = new StringBuilder();

            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropIndexsGuidID_004
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), "Synch_ID"));
            }

            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynchAux)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropIndexsGuidID_004
                        , Enumerator.GetTable((EnumSynchAux)enumSynchKey), "Synch_ID"));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reuses the DropColumn_003 template with the Synch_ID column instead of the stamp column,
        /// covering both enums.
        /// </summary>
        private string DestroyColumnsGuidID_005()
        {
            StringBuilder builder = new StringBuilder();

            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynch)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropColumn_003
                        , Enumerator.GetTable((EnumSynch)enumSynchKey), "Synch_ID"));
            }

            for (int enumSynchKey = 0; enumSynchKey < Enum.GetValues(typeof(EnumSynchAux)).Length; enumSynchKey++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)enumSynchKey)))
                    builder.AppendLine(string.Format(Properties.Resources.DropColumn_003
                        , Enumerator.GetTable((EnumSynchAux)enumSynchKey), "Synch_ID"));
            }

            return builder.ToString();
        }
        #endregion 

        #endregion

        /// <summary>
        /// Sends each key to its query method. Each method returns the batch to post and fills ids
        /// by reference with the delimited keys that are later stamped. Several keys map to methods
        /// with different names, for example MeioPagtoXCaixa goes to MapaResumo.
        /// </summary>
        public IList ChoiceGetRegister(DBModel model, ref string ids, int idRegister)
        {
            switch (idRegister)
            {
                case (int)EnumSynch.RemocaoDeRegistros:
                    return RemocaoDeRegistros(model, ref ids);
                case (int)EnumSynch.ContasReceber:
                    return ContasReceber(model, ref ids);
                case (int)EnumSynch.MovimentacaoCancelamentosEcf:
                    return MovimentacaoCancelamentosEcf(model, ref ids);
                case (int)EnumSynch.MovimentacaoCartoes:
                    return MovimentacaoCartoes(model, ref ids);
                case (int)EnumSynch.MovimentacaoCheques:
                    return MovimentacaoCheques(model, ref ids);
                case (int)EnumSynch.MovimentacaoEmVendas:
                    return MovimentacaoEmVendas(model, ref ids);
                case (int)EnumSynch.MovimentacaoEmVendasAutomacao:
                    return MovimentacaoEmVendasAutomacao(model, ref ids);
                case (int)EnumSynch.NotaFiscal:
                    return NotaFiscal(model, ref ids);
                case (int)EnumSynch.MovimentacaoDeCaixa:
                    return MovimentacaoDeCaixa(model, ref ids);
                case (int)EnumSynch.Ecf:
                    return Ecf(model, ref ids);
                case (int)EnumSynch.MovimentacaoDeContasTerceiros:
                    return Terceiros(model, ref ids);
                case (int)EnumSynch.SangriaReforco:
                    return SangriaReforco(model, ref ids);
                case (int)EnumSynch.ControleBancario:
                    return ControleBancario(model, ref ids);
                case (int)EnumSynch.MovimentacaoChequesAcumulado:
                    return MovimentacaoChequesAcumulado(model, ref ids);
                case (int)EnumSynch.Despesas:
                    return Despesas(model, ref ids);
                case (int)EnumSynch.MeioPagtoXCaixa:
                    return MapaResumo(model, ref ids);
                case (int)EnumSynch.DescontinuidadeEncerrante:
                    return DescontinuidadeEncerrante(model, ref ids);
                case (int)EnumSynch.MeiosDePagamento:
                    return MeiosPgto(model, ref ids);
                case (int)EnumSynch.DocumentosEmitidos:
                    return DocumentosEmitidos(model, ref ids);
                case (int)EnumSynch.SaldoProdutos:
                    return SaldoProdutos(model, ref ids);
                case (int)EnumSynch.SaldoPrincipalCombustivel:
                    return SaldoCombustiveis(model, ref ids);
                case (int)EnumSynch.ImagemMeiosPagamentos:
                    return ImagemMeiosPagamentos(model, ref ids);
                case (int)EnumSynch.ImagemMeiosTrocos:
                    return ImagemMeiosTrocos(model, ref ids);
                case (int)EnumSynch.LacresUtilizados:
                    return LacresUtilizados(model, ref ids);
                case (int)EnumSynch.LacresRemovidos:
                    return LacresRemovidos(model, ref ids);
                case (int)EnumSynch.SaldoPrincipalClientes:
                    return SaldoPrincipalClientes(model, ref ids);
                case (int)EnumSynch.SaldoPrincipalProdutos:
                    return SaldoPrincipalProdutos(model, ref ids);
                case (int)EnumSynch.SaldoPrincipalTanques:
                    return SaldoPrincipalTanques(model, ref ids);
                case (int)EnumSynch.BombasEncerrantes:
                    return BombasEncerrantes(model, ref ids);
                case (int)EnumSynch.RecebimentosCreditos:
                    return CreditosRecebidos(model, ref ids);
                case (int)EnumSynch.CreditosGeradosRecebidos:
                    return CreditosRecebidosCC(model, ref ids);
                case (int)EnumSynch.CreditosGerados:
                    return Creditos(model, ref ids);
                default:
                    // A key with no case returns null and leaves ids unchanged. In Export, reading
                    // Count on that null throws, and the per-key general catch records it as an
                    // error for that key.
                    return null;
            }
        }
    }
}
