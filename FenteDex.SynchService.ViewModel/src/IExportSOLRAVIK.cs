/*
 * Exports local table rows to a web service in packets and marks each sent row so it is not sent
 * again. UpdateDB and DataBase run generated SQL scripts that add a stamp column, an index and
 * triggers to every table named in EnumSynch, or remove or clear them. Export checks the settings,
 * gets a bearer token, clears earlier export summaries and prepares a temp ids folder. It then
 * reads up to 50 unstamped rows per EnumSynch value, writes their ids to a .csv, posts the rows
 * and calls ReadingFileStamp, which stamps the ids from every .csv in that folder and deletes the
 * files. Per-type results are collected into a report list and Base.ResumeSynch, and both are
 * written out at the end.
 */
namespace FenteDex.SynchService.ViewModel
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.ServiceModel;
    using System.Text;
    using FenteDex.Framework.Infra;
    using FenteDex.Framework.Infra.Extensions;
    using FenteDex.Framework.ServicesInfo;
    using FenteDex.SynchService.ModelPdv;

    public class IExportSOLRAVIK : IExport
    {
        /// <summary>
        /// Set only after the Update scripts ran without throwing, so a failed run is retried on
        /// the next UpdateDB call; it is per instance, so a new instance runs the scripts again.
        /// </summary>
        bool IsUpdatedBd;
        /// <summary>
        /// Lista de Enumerados que contém o registros que podem ou não ser sincronizados
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                // A new list is built on every get, with one entry per EnumSynch value, currently
                // ProdutosSaldoPrincipal (4) and ClientesSaldoPrincipal (5).
                var list = new List<Enum>();
                foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
                    list.Add((EnumSynch)i);
                return list;
            }
        }

        /// <summary>
        /// Gravação de log de Evento
        /// </summary>
        System.Diagnostics.EventLog _log;
        System.Diagnostics.EventLog Log
        {
            get
            {
                // The log is created lazily on first use, and the event source is registered only
                // when the named log does not yet exist.
                if (_log == null)
                {
                    if (!EventLog.Exists("SS - FenteDex"))
                    {
                        EventLog.CreateEventSource(new EventSourceCreationData(string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()), "SS - FenteDex"));
                    }

                    _log = new System.Diagnostics.EventLog("SS - FenteDex", Environment.MachineName, string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()));
                    // When the log fills, old entries are overwritten; a NotSupportedException
                    // here is ignored so the log is still returned.
                    try { _log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }

                return _log;
            }
            set
            {
                _log = value;
            }
        }

        /// <summary>
        /// Quantidade máxima de pacote de envio
        /// </summary>
        const int TakeMax = 50;

        /// <summary>
        /// método para atualizar o banco de dados
        /// </summary>
        /// <param name="fileConfig">Instância da configuração carenciada do Serviço de Export</param>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
            // The model is created here only to read its connection string for the scripts.
            var model = new DBModel();

            if (!IsUpdatedBd)
            {
                var stringConnection = model.Database.Connection.ConnectionString;
                // On success the flag below stops later calls on this instance from running the
                // scripts again.
                DataBase(ref stringConnection, Resources.EnumInterfaceOptionsBD.Update);
                IsUpdatedBd = true;
            }
        }

        /// <summary>
        /// método para executar alguma operação no banco de dados
        /// </summary>
        /// <param name="stringConnection">string de conexão</param>
        /// <param name="options">Opções de execução</param>
        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
            try
            {
                // One connection is opened for all scripts of the chosen option.
                var scon = new SqlConnection(stringConnection);
                scon.Open();

                switch (options)
                {
                    case Resources.EnumInterfaceOptionsBD.Update:
                        // The column is added first because the triggers and the index scripts are
                        // formatted with the same stamp column name.
                        Resources.ExecuteScript(AddColumns(), scon);
                        Resources.ExecuteScript(Triggers(), scon);
                        Resources.ExecuteScript(AddIndexColumns(), scon);
                        break;
                    case Resources.EnumInterfaceOptionsBD.ClearStamp:
                        Resources.ExecuteScript(UpdateClearStamp(), scon);
                        break;
                    case Resources.EnumInterfaceOptionsBD.Destroy:
                        // Removal runs in reverse order: triggers, then the index, then the column
                        // the index is built on.
                        Resources.ExecuteScript(DestroyTriggers_001(), scon);
                        Resources.ExecuteScript(DestroyIndexs_002(), scon);
                        Resources.ExecuteScript(DestroyColumns_003(), scon);
                        break;
                    default:
                        break;
                }

                // Both calls are skipped when a script throws, because they sit inside the try.
                scon.Dispose();
                scon.Close();
            }
            catch (SqlException ex)
            {
                // Traduz a exceção para menssagem de erro amigável.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // Traduz a exceção para menssagem de erro amigável.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Diretório onde estarão os registros a deletar
        /// </summary>
        string PathIds =>
            Path.Combine(Path.GetTempPath(), "TSSS_IDs" + Path.DirectorySeparatorChar);

        /// <summary>
        /// Rotina para enviar registros de Exportação
        /// </summary>
        /// <param name="fileConfig">Instância da configuração carenciada do Serviço de Export</param>
        public void Export(SettingConfig_SS fileConfig)
        {
            string outResult = string.Empty;
            var objPrintReport = new List<objPrintReport>();

            try
            {
                var model = new DBModel();

                #region Validações iniciais do Serviço

                // Either failed check throws out to the outer catch, which writes it to the event
                // log, and no table is exported.
                if (string.IsNullOrEmpty(fileConfig.SettingWsExport))
                    throw new InvalidOperationException($"Serviço sem parametrização de URL do WebService de Exportação para busca dos registros.");

                if (string.IsNullOrEmpty(fileConfig.SettingWsPassword) || string.IsNullOrEmpty(fileConfig.SettingWsUser))
                    throw new InvalidOperationException($"Serviço sem parametrização de usuario e senha para a Exportação de busca dos registros.");

                // Seta o valor para executar a rotina de exportar
                Resources.IsValidate = true;

                // The returned document is copied as CpfCnpj into every exported row.
                var document = Resource_BeltaDex.ValidationsCompanie(model, fileConfig);

                // Pegando Token de Delete
                Resources.GetBearer(fileConfig.SettingWsExport, CONST_ControllerServiceToken, CONST_GrantTypeToken);

                // Only this service's earlier export entries are removed from the shared summary;
                // entries of other service types stay.
                Base.ResumeSynch.RemoveAll(a => a.TypeService == Resources.EnumTypeService.Export);
                // The ids folder has to exist before the loop writes its first .csv into it.
                Resources.CreatePath(PathIds, isDelete: true);
                #endregion

                foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
                {
                    System.Collections.IList list = null;
                    var strIds = string.Empty;
                    // The name is the type id padded to three digits plus a minute timestamp, e.g.
                    // type 4 gives "004_" followed by yyMMddHHmm and ".csv"; ReadingFileStamp
                    // reads those first three characters back.
                    var fileIds = Path.Combine(PathIds, $"{i.ToString("000")}_{DateTime.Now.ToString("yyMMddHHmm")}.csv");
                    outResult = string.Empty;
                    // Each step flag starts as "N" and turns "S" as it is reached (ids file
                    // written, post returned, stamping done), so a failure shows which step
                    // stopped.
                    var report = new objPrintReport() { id = i, NameDisplay = ((EnumSynch)i).GetDisplay(), Passo1 = "N", Passo2 = "N", Passo3 = "N" };

                    try
                    {
                        // strIds comes back holding every returned id, each followed by the
                        // delimiter.
                        list = ChoiceGetRegister(model, ref strIds, i, document);
                        report.QtdeRegistros = list.Count;

                        if (list.Count > 0)
                        {
                            // Grava o .csv o que será deletado para quando exportar já pode atualizar como sincronizado.
                            if (!string.IsNullOrEmpty(strIds))
                            {
                                // The using block closes the file before ReadingFileStamp opens
                                // and then deletes it.
                                using (var file = new StreamWriter(fileIds))
                                    file.WriteLine(strIds);
                                report.Passo1 = "S";
                            }

                            // With IsThrowError true a failed post throws, so the steps below,
                            // including the stamping, are skipped for this type.
                            var resp = RestHelper.PostResponse<object>(fileConfig.SettingRpWsExport, ((EnumSynch)i).GetWS(), list, Resources.TokenAccess.access_token, false, IsThrowError: true);

                            report.Passo2 = "S";

                            // Stamping only after a successful post keeps a refused packet
                            // unstamped, so its rows are selected again in a later run.
                            ReadingFileStamp(model);

                            report.Passo3 = "S";

                            // The first character is a status flag, "1" for success and "0" for
                            // error, which the finally block splits off.
                            outResult = $@"1Exportado pacote com Sucesso!";
                        }
                        else
                            outResult = $"1Sem registro para ser Exportado!";
                    }
                    catch (WebException exc)
                    {
                        // When the server answered, its status code, status text and body all go
                        // into the message.
                        if (exc.Response != null)
                        {
                            using (WebResponse response2 = exc.Response)
                            {
                                HttpWebResponse httpResponse = (HttpWebResponse)response2;

                                Stream data = response2.GetResponseStream();
                                var streamReader = new StreamReader(data, Encoding.UTF8);

                                outResult = $"0WebService() Status: {httpResponse.StatusCode}\nStatusDescrição: {httpResponse.StatusDescription}\nErro: {streamReader.ReadToEnd()}";
                            }
                        }
                        else outResult = "0WebService() Erro: Erro não catalogado do WebException.";
                    }
                    catch (FaultException ex)
                    {
                        outResult = $"0WebService() {ex.Message}";
                    }
                    catch (System.Data.Entity.Infrastructure.DbUpdateConcurrencyException)
                    {
                        outResult = $"0BancoDadosConcorrencia() Ocorreu uma atualização ou exclusão no lote de arquivo gerado. Por este motivo foi removido da importação.";
                    }
                    catch (Exception ex)
                    {
                        outResult = $"0ExceçãoGeral() {ex.Message}";
                    }
                    finally
                    {
                        // The flag character is dropped: "0WebService() x" gives the message
                        // "WebService() x" and IsError true.
                        report.Message = outResult.Substring(1, outResult.Count() - 1);
                        report.IsError = outResult.Substring(0, 1) == "0";
                        // A refused package's id file goes, so a later table does not stamp its rows.
                        if (report.IsError && File.Exists(fileIds))
                            File.Delete(fileIds);
                        objPrintReport.Add(report);

                        // A summary entry is added only when rows were read; a type with nothing
                        // to send appears in the report only.
                        if (list != null && list.Count > 0)
                        {
                            Base.ResumeSynch.Add(new objResumeSynch()
                            {
                                Date = DateTime.Now,
                                Description = $"{report.Message} (ID: {i} - Tabela: {((EnumSynch)i).GetTable()} - Qtde Pacote: {list.Count})",
                                Table = ((EnumSynch)i).GetTable(),
                                TypeService = Resources.EnumTypeService.Export,
                                TypeInformation = outResult.Substring(0, 1) == "0" ? Resources.EnumTypeImage.Error : Resources.EnumTypeImage.Infomartion
                            });
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-type try, such as the settings checks, the
                // token request or the folder setup; the run ends there.
                Log.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                // Runs even after a failure, so the report and log file reflect whatever types
                // were processed.
                Resources.CreateReportEventLog(Resources.EnumTypeService.Export, objPrintReport, Log);
                Resources.CreateLogFile(Resources.EnumTypeService.Export, Base.ResumeSynch);
            }
        }

        // ler o arquivo de stamp e setar campo como synch
        private void ReadingFileStamp(DBModel model)
        {
            // The table and key column are filled in by string.Format from the enum attributes,
            // while the id value goes in as a SQL parameter.
            var strUpdateClearStamp = "UPDATE [{0}] SET SynchExport_Stamp = GETDATE() WHERE {1} = @id";
            // Every .csv in the folder is stamped here, not only the file just written, so
            // leftover id files from earlier packets whose post succeeded are marked as sent
            // too. Sorting by path processes files in type-index order, then by time.
            foreach (var file in Directory.GetFiles(PathIds, "*.csv", SearchOption.AllDirectories).OrderBy(a => a))
            {
                // For a file named "004_" plus a timestamp, the first three characters give 4,
                // which is ProdutosSaldoPrincipal.
                var idSynch = Convert.ToInt16(file.Replace(PathIds, string.Empty).Substring(0, 3));
                // The encoding is detected per file before reading.
                var fileRead = new StreamReader(file, Encode.GetEncodingFile(file));
                var strIds = fileRead.ReadToEnd(); fileRead.Close();
                var ids = strIds.Split(char.Parse(Base.ConstDelSynch)).ToList();
                // The writer put a delimiter after each id and then a line break, so for ids 10
                // and 7 the pieces are "10", "7" and the trailing line break, and the last piece
                // is dropped.
                ids.RemoveAt(ids.Count - 1); // Último elemento é nulo por conta do corte. Esse código remove.

                if (!string.IsNullOrEmpty(strIds))
                {
                    foreach (var id in ids.ToList())
                    {
                        // Each id gets its own UPDATE, so a 50-row packet issues 50 statements.
                        model.Database.ExecuteSqlCommand(string.Format(strUpdateClearStamp, ((EnumSynch)idSynch).GetTable(), ((EnumSynch)(idSynch)).GetColumnPk()), new SqlParameter("@id", id));
                    }
                }
                // The file is deleted after its ids are stamped, so each file is processed once.
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// Stamp Trigger - Montagem de string a partir do Enum
        /// </summary>
        string Triggers()
        {
            // Holds the statements of all types in one script, one AppendLine per type that has a
            // trigger name.
            var querySynch = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                // Types flagged by GetIsAddTgrDel get the delete-and-update template, which also
                // takes the update filter and the service name; other types with a trigger name
                // get the update-only template.
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()) && ((EnumSynch)i).GetIsAddTgrDel())
                {
                    querySynch.AppendLine(string.Format(Properties.Resources.TriggerDelAndUpdt,
                        ((EnumSynch)i).GetTrigger(),//0
                        ((EnumSynch)i).GetTable(),//1
                        ((EnumSynch)i).GetColumnPk(),//2
                        CONST_NameColumnStamp,//3
                        ((EnumSynch)i).GetFilterTriggerUpdt(),//4
                        "FenteDex.SynchService"//5
                        ));
                }
                else if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()))
                {
                    querySynch.AppendLine(string.Format(Properties.Resources.TriggerUpdt,
                        ((EnumSynch)i).GetTrigger(),//0
                        ((EnumSynch)i).GetTable(),//1
                        ((EnumSynch)i).GetColumnPk(),//2
                        CONST_NameColumnStamp
                        ));
                }
            }

            return querySynch.ToString();
        }

        /// <summary>
        /// Stamp Add - Montagem de string a partir do Enum
        /// </summary>
        string AddColumns()
        {
            // Produces one add-column statement per type with a table name, so the two current
            // types give two statements.
            var querySynch = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    querySynch.AppendLine(string.Format(Properties.Resources.AddColumns,
                                        ((EnumSynch)i).GetTable(),//0
                                        CONST_NameColumnStamp//1
                                        ));
                }
            }

            return querySynch.ToString();
        }

        /// <summary>
        /// Stamp Add Index - Montagem de string a partir do Enum
        /// </summary>
        string AddIndexColumns()
        {
            // The index template also takes the index name, which the drop-index script uses as
            // well.
            var querySynch = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    querySynch.AppendLine(string.Format(Properties.Resources.AddIndexColumns,
                                        ((EnumSynch)i).GetTable(),//0
                                        CONST_NameColumnStamp,//1
                                        CONST_NameIndexColumnStamp//2
                                        ));
                }
            }

            return querySynch.ToString();
        }

        /// <summary>
        /// Limpa todo o campo stamp que estão synch e em export
        /// </summary>
        string UpdateClearStamp()
        {
            // Used by the ClearStamp option of DataBase, once for each table named in EnumSynch.
            var querySynch = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    querySynch.AppendLine(string.Format(Properties.Resources.StampUpdateClear,
                                        ((EnumSynch)i).GetTable(),//0
                                        CONST_NameColumnStamp//1
                                        ));
                }
            }

            return querySynch.ToString();
        }

        /// <summary>
        /// Dropa os objetos adicionados no banco de dados para sincronização
        /// </summary>
        string DestroyTriggers_001()
        {
            // Types without a trigger name are skipped here, as they were when the triggers were
            // created.
            var query = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()))
                {
                    query.AppendLine(string.Format(Properties.Resources.DropTrigger_001, ((EnumSynch)i).GetTrigger()));
                }
            }

            return query.ToString();
        }

        /// <summary>
        /// Drops the stamp index of every table named in EnumSynch, by the same index name used
        /// when it was created.
        /// </summary>
        string DestroyIndexs_002()
        {
            var query = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    query.AppendLine(string.Format(Properties.Resources.DropIndex_002, ((EnumSynch)i).GetTable(), CONST_NameIndexColumnStamp));
                }
            }
            return query.ToString();
        }

        /// <summary>
        /// Runs last among the Destroy scripts, after the triggers and the index on this column are
        /// gone.
        /// </summary>
        string DestroyColumns_003()
        {
            var query = new StringBuilder();

            foreach (int i in System.Enum.GetValues(typeof(EnumSynch)))
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    query.AppendLine(string.Format(Properties.Resources.DropColumn_003, ((EnumSynch)i).GetTable(), CONST_NameColumnStamp));
                }
            }
            return query.ToString();
        }

        private string CONST_GrantTypeToken = "&grant_type=password&username=Administrator&password=YOUR_PASSWORD";
        private string CONST_ControllerServiceToken = "Token";
        /// <summary>
        /// This name has to match the SynchExport_Stamp property used in the row queries and the
        /// literal column in ReadingFileStamp's UPDATE.
        /// </summary>
        const string CONST_NameColumnStamp = "SynchExport_Stamp";
        const string CONST_NameIndexColumnStamp = "Idx_SynchExport_Stamp";

        /// <summary>
        /// Obtêm a lista dos registros que serão exportados para o web service.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ids"></param>
        /// <param name="idRegister"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        public System.Collections.IList ChoiceGetRegister(DBModel model, ref string ids, int idRegister, string document)
        {
            // Each case returns the rows of one type and fills ids in the same order; values
            // without a case return null.
            switch ((EnumSynch)idRegister)
            {
                case EnumSynch.ProdutosSaldoPrincipal:
                    return SaldoPrincipalProdutos(model, ref ids, document);
                case EnumSynch.ClientesSaldoPrincipal:
                    return SaldoPrincipalClientes(model, ref ids, document);
                default:
                    break;
            }

            return null;
        }

        #region Classe para SaldoPrincipal com pacote de envio
        /// <summary>
        /// Takes up to TakeMax unstamped products, highest Código first, and projects them into
        /// anonymous objects that become the post body. The ids string follows the list order, so
        /// codes 9 and 7 give "9", delimiter, "7", delimiter.
        /// </summary>
        System.Collections.IList SaldoPrincipalProdutos(DBModel model, ref string id, string document)
        {
            var StrIds = new StringBuilder();

            var list = model.Produtos
                .Where(a => (a.SynchExport_Stamp == null))
                .OrderByDescending(a => a.Código)
                .Take(TakeMax)
                .Select(a => new
                {
                    CpfCnpj = document,
                    IDProduct = a.Código,
                    CurrentAmount = a.Qtde_Atual,
                    IsFuel = a.IsCombustivel
                })
                .ToList();

            foreach (var item in list)
            {
                StrIds.AppendFormat("{0}{1}", item.IDProduct, Base.ConstDelSynch);
            }

            id = StrIds.ToString();

            return list;
        }

        /// <summary>
        /// Same selection as products, keyed by client Código; TotalLimitUsed is Limite minus
        /// Saldo, e.g. a limit of 500 and a balance of 120 give 380.
        /// </summary>
        System.Collections.IList SaldoPrincipalClientes(DBModel model, ref string id, string document)
        {
            var StrIds = new StringBuilder();

            var list = model.Clientes
                .Where(a => (a.SynchExport_Stamp == null))

                .OrderByDescending(a => a.Código)
                .Take(TakeMax)
                .Select(a => new
                {
                    CpfCnpj = document,
                    LegacyCode = a.Código,
                    TotalBalance = a.Saldo,
                    DateLastPayment = (DateTime?)a.Data_Último_Pagto,
                    LastPayment = a.Valor_Último_Pagto,
                    DateLastPurchase = (DateTime?)a.Data_Último_Movimento,
                    LastPurchase = a.Valor_Último_Movimento,
                    TotalLimitUsed = (a.Limite - a.Saldo)
                })
                .ToList();

            foreach (var item in list)
            {
                StrIds.AppendFormat("{0}{1}", item.LegacyCode, Base.ConstDelSynch);
            }

            id = StrIds.ToString();

            return list;
        }
        #endregion

        /// <summary>
        /// Each numeric value is used as the loop index, the report id and the .csv name prefix;
        /// the SynchAtt attribute supplies the display name, table, key column, trigger name and
        /// web service route.
        /// </summary>
        enum EnumSynch
        {
            [SynchAtt(Display = "Produtos - Saldo Principal", Table = "Produtos", ColPk = "Código", Trigger = "_Produtos_SSTSW", WS = "PrincipalProdutosSaldo")]
            ProdutosSaldoPrincipal = 4,
            [SynchAtt(Display = "Clientes - Saldo Principal", Table = "Clientes", ColPk = "Código", Trigger = "_Clientes_SSTSW", WS = "PrincipalClientesSaldo")]
            ClientesSaldoPrincipal = ProdutosSaldoPrincipal + 1
        }
    }
}
