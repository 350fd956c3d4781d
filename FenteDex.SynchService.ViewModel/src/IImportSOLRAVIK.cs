/*
 * Pulls master-data records from a remote web service into the local SQL Server database, one
 * table at a time, and reports each record's outcome back to the service. Import checks the
 * settings and validates the company, then walks every EnumSynch value in numeric order. For each
 * value it refreshes the bearer token through GetBearer, fetches that table's records as JSON and
 * hands them to ChoiceSetRegister. ChoiceSetRegister deserializes each item, dispatches it to a
 * per-table handler that upserts it with Entity Framework, and posts the handlers'
 * acknowledgements to a second URL. Per-record results go into the shared Base.ResumeSynch list
 * and per-table counts into a report list, and both are written to the event log and a log file
 * when Import ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Entity.Migrations;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Data.Common;
using System.Collections;
using System.Data.SqlClient;
using System.ServiceModel;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Implements IImport for the SOLRAVIK import. The Token property is shared by every table in a
    /// run and every POST, so GetBearer must run before any request that reads Token.access_token.
    /// </summary>
    public class IImportSOLRAVIK : IImport
    {
        private Boolean IsUpdatedBd;
        /// <summary>
        /// Backing field for Log; it stays null until Log is first read, unless a caller assigns it
        /// through the setter.
        /// </summary>
        private System.Diagnostics.EventLog _log;

        /// <summary>
        /// Builds a new list on every read, holding each EnumSynch value boxed as Enum.
        /// Enum.GetValues returns them in ascending numeric order, so Feriados (1) comes first and
        /// Aliquota (21) last.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                var result = new List<Enum>();
                foreach (EnumSynch value in Enum.GetValues(typeof(EnumSynch)))
                    result.Add(value);

                return result;
            }
        }

        /// <summary>
        /// Each member's SynchAtt holds the display text, the local table name, its key column and
        /// the web-service name. The numbers have gaps, with no 6, 13 or 19. Each number is sent as
        /// idTable, matched by ChoiceSetRegister's switch and echoed as IdRegister by its handler,
        /// so a member's value must not change on its own.
        /// </summary>
        enum EnumSynch
        {
            [SynchAtt(Display = "Feriados", Table = "Feriados", ColPk = "Código", WS = "Feriados")]
            Feriados = 1,

            [SynchAtt(Display = "Plano de Contas", Table = "Plano de Contas", ColPk = "Código", WS = "PlanoDeContas")]
            PlanoDeContas = 2,

            [SynchAtt(Display = "Modelo NF-e", Table = "Modelo - Notas Fiscais", ColPk = "Código", WS = "ModeloDeNotaFiscal")]
            ModeloNfe = 3,

            [SynchAtt(Display = "Régua de Medição", Table = "TabelaReguaMedicao", ColPk = "Codigo", WS = "TabelaReguaMedicao")]
            ReguaMedicao = 4,

            [SynchAtt(Display = "Conta Corrente", Table = "Contas Correntes", ColPk = "Código", WS = "ContaCorrente")]
            ContaCorrente = 5,

            [SynchAtt(Display = "Cliente", Table = "Clientes", ColPk = "Código", WS = "Cliente")]
            Cliente = 7,

            [SynchAtt(Display = "Fornecedores", Table = "Fornecedores", ColPk = "Código", WS = "Fornecedor")]
            Fornecedores = 8,

            [SynchAtt(Display = "Funcionário", Table = "Funcionários", ColPk = "Código", WS = "Funcionarios")]
            Funcionario = 9,

            [SynchAtt(Display = "Factory", Table = "Factory", ColPk = "Código", WS = "Factory")]
            Factory = 10,

            [SynchAtt(Display = "Modelo Boleto Bancário", Table = "Modelo - Boletos Bancários", ColPk = "Código", WS = "ModelDeBoletoBancario")]
            ModeloBoleto = 11,

            [SynchAtt(Display = "Produto", Table = "Produtos", ColPk = "Código", WS = "Produtos")]
            Produto = 12,

            [SynchAtt(Display = "Cartão identificador", Table = "C004_CartoesIdentFID", ColPk = "C004_ID", WS = "CartaoIdentifid")]
            CartaoIdentifid = 14,

            [SynchAtt(Display = "Cartões Crédito/Débito", Table = "Cartões de Crédito", ColPk = "Código", WS = "CartaoCredito")]
            CartoesCreditoDebito = 15,

            [SynchAtt(Display = "Tanques", Table = "Tanques", ColPk = "Código", WS = "Tanques")]
            Tanques = 16,

            [SynchAtt(Display = "Brindes", Table = "C007_Brindes", ColPk = "C007_ID", WS = "Brindes")]
            Brindes = 17,

            [SynchAtt(Display = "Bombas", Table = "Bombas", ColPk = "Código", WS = "Bombas")]
            Bombas = 18,

            [SynchAtt(Display = "Turnos", Table = "Turnos", ColPk = "Código", WS = "Turnos")]
            Turnos = 20,

            [SynchAtt(Display = "Aliquota Impressora", Table = "Impressoras Fiscais - SCHEDULE", ColPk = "Código", WS = "Aliquota")]
            Aliquota = 21,
        }

        /// <summary>
        /// Creates the event log writer on first use and reuses it afterwards.
        /// </summary>
        private System.Diagnostics.EventLog Log
        {
            get
            {
                if (_log == null)
                {
                    // If the log does not exist yet, registers a source under it. The source name
                    // is "TS - Synch Service" followed by the Import service's string value in
                    // brackets, and the same name is used to open the log below.
                    if (!System.Diagnostics.EventLog.Exists("SS - FenteDex"))
                        System.Diagnostics.EventLog.CreateEventSource(new System.Diagnostics.EventSourceCreationData(string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Import.GetStringValue()), "SS - FenteDex"));

                    // Binds the writer to that log on the local machine, so WriteEntry calls go
                    // out under the Import source.
                    _log = new System.Diagnostics.EventLog("SS - FenteDex", System.Environment.MachineName, string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Import.GetStringValue()));
                    // Lets the log overwrite old entries when it is full instead of refusing new
                    // ones. Where the log does not support this, the NotSupportedException is
                    // ignored and the default policy stays.
                    try { _log.ModifyOverflowPolicy(System.Diagnostics.OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }

                return _log;
            }

            set
            {
                _log = value;
            }
        }

        /// <summary>
        /// Cached across tables and runs. GetBearer fills and renews it, and both RestHelper calls
        /// in this class send its access_token.
        /// </summary>
        private Token Token { get; set; }

        /// <summary>SOLRAVIK keeps nothing in the local database for its import.</summary>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
        }

        #region Escrita

        /// <summary>
        /// Opens a connection from the given string and switches on the option, but none of the
        /// branches runs any statement. The string is not reassigned despite being passed by ref.
        /// </summary>
        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
            try
            {
                SqlConnection conn = new SqlConnection(stringConnection);
                conn.Open();

                switch (options)
                {
                    //Update
                    case Resources.EnumInterfaceOptionsBD.Update:
                        break;

                    //Limpa Carimbo
                    case Resources.EnumInterfaceOptionsBD.ClearStamp:
                        break;

                    //Destrói Tabelas
                    case Resources.EnumInterfaceOptionsBD.Destroy:
                        break;
                }

                conn.Dispose();
                conn.Close();
            }
            catch (SqlException ex)
            {
                // Both catch blocks rethrow a plain Exception that keeps only the message, so the
                // caller sees neither the original type nor its stack.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Runs one full import pass and returns nothing. Setup failures, and any exception outside
        /// the per-table try, end the pass and are written to the event log. The collected reports
        /// are still flushed in the outer finally.
        /// </summary>
        public void Import(SettingConfig_SS fileConfig)
        {
            // Collects one objPrintReport per table that reached the inner finally. Whatever it
            // holds is written to the event log even if the run stops early.
            List<objPrintReport> resumo = new List<objPrintReport>();
            // Query template: {0} takes the value returned by ValidationsCompanie and {1} takes
            // the numeric table id. Import appends "&ext=json", so Cliente gives
            // "/Get?document=…&idTable=7&initialLoad=false&ext=json".
            string stringIdTable = "/Get?document={0}&idTable={1}&initialLoad=false";
            try
            {
                // This context is used only for company validation. Each record handler gets its
                // own new DBModel.
                DBModel model = new DBModel();

                // Both settings checks throw before any request is made. The outer catch logs the
                // message, and the finally then writes an empty report.
                if (string.IsNullOrEmpty(fileConfig.SettingWsImport)) throw new InvalidOperationException("Serviço sem parametrização de URL do WebService de Importação para busca dos registros.");
                if (string.IsNullOrEmpty(fileConfig.SettingWsPassword) || string.IsNullOrEmpty(fileConfig.SettingWsUser)) throw new InvalidOperationException("Serviço sem parametrização de usuario e senha para a Importação de busca dos registros.");

                Resources.IsValidate = true;

                // The returned string is sent as the document parameter of every table's GET in
                // this run.
                string tkRetVal = Resource_BeltaDex.ValidationsCompanie(model, fileConfig);

                // Drops earlier Import entries from the shared Base.ResumeSynch list so the log
                // file reflects this run only. Entries of other service types are kept.
                Base.ResumeSynch.RemoveAll(a => a.TypeService == Resources.EnumTypeService.Import);

                // Each EnumSynch value is sent as idTable and later used as the switch key in
                // ChoiceSetRegister. Those cases are written against the numeric EnumSynch values.
                foreach (EnumSynch value in Enum.GetValues(typeof(EnumSynch)))
                {
                    // The numeric value is what goes into the URL and into ChoiceSetRegister. For
                    // example, Produto becomes idTable=12.
                    int i = (int)value;
                    IList records = null;
                    string configLog = string.Empty;
                    List<string> lstIDAttValid = new List<string>();
                    int countUpdateBatch = 0;
                    // The three counters start at "0", so a table whose fetch fails still shows
                    // zero counts in the report.
                    objPrintReport report = new objPrintReport();
                    report.Passo1 = "0";
                    report.Passo2 = "0";
                    report.Passo3 = "0";
                    report.id = i;
                    report.NameDisplay = ((EnumSynch)i).GetDisplay();

                    // Runs before every table so an expired token is replaced between tables. It
                    // sits outside the inner try, so if it throws, the whole loop stops and the
                    // current table gets no report entry.
                    GetBearer(fileConfig);

                    try
                    {
                        // Reads the response as an untyped IList. ChoiceSetRegister turns each
                        // element back into JSON text with ToString before deserializing it.
                        records = RestHelper.GetResponse<IList>(fileConfig.SettingWsImport, "SynchronizationSvc", string.Format(stringIdTable, tkRetVal, i) + "&ext=json", Token.access_token);

                        // Passo1 is the number of records fetched. Passo2 and Passo3 are set only
                        // after ChoiceSetRegister returns normally.
                        report.Passo1 = records.Count.ToString();
                        if (records.Count > 0)
                        {
                            // The return value is the number of items that failed. With 10 records
                            // and 2 failures, Passo1 is "10", Passo2 is "8" and Passo3 is "2".
                            countUpdateBatch = ChoiceSetRegister(records, i, fileConfig.SettingRpWsImport);
                            // The first character of configLog is a status flag, '1' for success
                            // and '0' for error, and the finally block strips it off. A table
                            // whose items partly failed still gets this success message; the
                            // failures show only in Passo3.
                            configLog = "1Importado pacote com Sucesso!";

                            //Temporizador criado pois o WS fica em processamento e esta alterando registros na base de dados.
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                            configLog = "1Sem atualização!";

                        // Fetched count minus failures gives the number of items that imported
                        // without an exception.
                        report.Passo2 = ((records.Count) - countUpdateBatch).ToString();
                        report.Passo3 = countUpdateBatch.ToString();
                    }
                    catch (FaultException ex)
                    {
                        // WCF faults get their own prefix. With either kind of error the loop
                        // continues with the next table, and the counters left at "0" are
                        // reported.
                        configLog = "0WebService() " + ex.Message;
                    }
                    catch (Exception ex)
                    {
                        configLog = "0ExceçãoGeral() " + ex.Message;
                    }
                    finally
                    {
                        // Every path above sets configLog to a non-empty flagged string. The
                        // message keeps everything after the flag, and IsError is true when the
                        // flag is "0".
                        report.Message = configLog.Substring(1, configLog.Count() - 1);
                        report.IsError = configLog.Substring(0, 1) == "0";
                        resumo.Add(report);
                    }
                }

                // Returning inside the try still runs the outer finally, so the report and the log
                // file are written on success too.
                return;
            }
            catch (Exception ex)
            {
                // Only the message is logged. Any setup exception, or an exception from GetBearer,
                // ends the pass here.
                Log.WriteEntry(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                // Runs on success and on failure. It writes the per-table reports to the event log
                // and the Import entries of Base.ResumeSynch to the log file.
                Resources.CreateReportEventLog(Resources.EnumTypeService.Import, resumo, Log);
                Resources.CreateLogFile(Resources.EnumTypeService.Import, Base.ResumeSynch);
            }
        }

        /// <summary>
        /// Requests a bearer token when none is cached. Otherwise it converts expires_in with
        /// UnixTimeToDateTime and requests a new token once the current time passes the
        /// expiry. Full dates and times are compared.
        /// </summary>
        private void GetBearer(SettingConfig_SS fileConfig)
        {
            if (Token == null)
            {
                // The body holds form-style password-grant parameters, sent as UTF-8 bytes to the
                // Token endpoint with an empty bearer argument, since no token exists yet.
                string password = "&grant_type=password&username=Administrator&password=YOUR_PASSWORD";
                Token = RestHelper.PostResponse<Token>(fileConfig.SettingWsImport, "Token", System.Text.Encoding.UTF8.GetBytes(password), string.Empty, false);
            }
            else
            {
                var dt = Resources.UnixTimeToDateTime(Token.expires_in);

                // The token is renewed only once the local clock is strictly past the converted
                // expiry. Before that, the cached token is reused unchanged.
                if (DateTime.Now > dt)
                {
                    string password = "&grant_type=password&username=Administrator&password=YOUR_PASSWORD";
                    Token = RestHelper.PostResponse<Token>(fileConfig.SettingWsImport, "Token", System.Text.Encoding.UTF8.GetBytes(password), string.Empty, false);
                }
            }
        }

        /// <summary>
        /// Imports one table's records. For each item it runs the matching handler, records a
        /// flagged outcome in Base.ResumeSynch and keeps the handler's acknowledgement. It then
        /// posts every acknowledgement in one request and returns how many items failed.
        /// </summary>
        public int ChoiceSetRegister(IList objects, int idRegister, string url)
        {
            // Holds acknowledgements only for items whose handler returned without throwing, so
            // the service is told about successful records alone.
            var lstExport = new List<object>();
            int count = 0;
            object result = new object();

            foreach (var item in objects)
            {
                string retVal = string.Empty;
                string strPK = string.Empty;

                try
                {
                    // Each item is read twice: once as objSolravik for the sync id and extra fields,
                    // and once as the table's own entity type.
                    objSolravik objSolravik = Resources.DeserializerJson_Content<objSolravik>(item.ToString());

                    // Each case passes a new DBModel, so entities tracked for an item that failed
                    // are not saved along with the next item.
                    switch (idRegister)
                    {
                        case (int)EnumSynch.Aliquota:
                            // Aliquota also passes the rate read from objSolravik, and Turnos
                            // passes its employee id list. The other handlers get only the entity
                            // and the sync id.
                            result = Aliquotas(new DBModel(), Resources.DeserializerJson_Content<Impressoras_Fiscais___SCHEDULE>(item.ToString()), objSolravik.IdSynch, objSolravik.Aliquot);
                            break;
                        case (int)EnumSynch.Bombas:
                            result = Bombas(new DBModel(), Resources.DeserializerJson_Content<Bombas>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Tanques:
                            result = Tanques(new DBModel(), Resources.DeserializerJson_Content<Tanques>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Brindes:
                            result = Brindes(new DBModel(), Resources.DeserializerJson_Content<C007_Brindes>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.CartoesCreditoDebito:
                            result = CartoesCreditoDebito(new DBModel(), Resources.DeserializerJson_Content<Cartões_de_Crédito>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.CartaoIdentifid:
                            result = CartaoIdentifid(new DBModel(), Resources.DeserializerJson_Content<C004_CartoesIdentFID>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Cliente:
                            result = Cliente(new DBModel(), Resources.DeserializerJson_Content<Clientes>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.ContaCorrente:
                            result = ContaCorrente(new DBModel(), Resources.DeserializerJson_Content<Contas_Correntes>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Factory:
                            result = Factory(new DBModel(), Resources.DeserializerJson_Content<Factory>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Feriados:
                            result = Feriado(new DBModel(), Resources.DeserializerJson_Content<Feriados>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Fornecedores:
                            result = Fornecedores(new DBModel(), Resources.DeserializerJson_Content<Fornecedores>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Funcionario:
                            result = Funcionarios(new DBModel(), Resources.DeserializerJson_Content<Funcionários>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.ModeloBoleto:
                            result = ModeloBoletoBancario(new DBModel(), Resources.DeserializerJson_Content<Modelo___Boletos_Bancários>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.ModeloNfe:
                            result = ModeloNfe(new DBModel(), Resources.DeserializerJson_Content<Modelo___Notas_Fiscais>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.PlanoDeContas:
                            result = PlanoDeContas(new DBModel(), Resources.DeserializerJson_Content<Plano_de_Contas>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Produto:
                            result = Produtos(new DBModel(), Resources.DeserializerJson_Content<Produtos>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.ReguaMedicao:
                            result = ReguaMedicao(new DBModel(), Resources.DeserializerJson_Content<TabelaReguaMedicao>(item.ToString()), objSolravik.IdSynch);
                            break;
                        case (int)EnumSynch.Turnos:
                            result = Turnos(new DBModel(), Resources.DeserializerJson_Content<Turnos>(item.ToString()), objSolravik.IdSynch, objSolravik.IDFuncionarios);
                            break;
                    }

                    lstExport.Add(result);

                    // Reached only when the handler returned. The leading '1' marks success for
                    // the checks in finally.
                    retVal = "1Importado registro com Sucesso!";
                }
                catch (DbEntityValidationException ex) //registros repetidos e validações de null.
                {
                    // FullTextException adds the validation details to the message. This catch
                    // sees only validation errors that a handler does not rewrap; most handlers
                    // rethrow everything as a plain Exception, which lands in the general catch
                    // instead.
                    retVal = "0BancoDadosValidação() " + ex.FullTextException();
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateConcurrencyException ex) //modificações de alterações.
                {
                    retVal = "0BancoDadosConcorrencia() " + ex.Message;
                }
                catch (Exception ex)
                {
                    retVal = "0ExceçãoGeral() " + ex.Message;
                }
                finally
                {
                    // count tallies failed items only. For example, 5 items with the second and
                    // fourth throwing gives 2.
                    if (retVal.Substring(0, 1) == "0")
                        count++;

                    // Appends the table id and name, giving text such as "… (ID: 7 - Tabela:
                    // Clientes - PK: …)".
                    retVal = retVal + string.Format(" (ID: {0} - Tabela: {1} - PK: {2})", idRegister, ((EnumSynch)idRegister).GetTable(), strPK);

                    // The flag is stripped from the description. TypeInformation is EnumTypeImage
                    // value 2 for a failed item and 0 for a successful one.
                    Base.ResumeSynch.Add(new objResumeSynch() { Date = DateTime.Now, Description = retVal.Substring(1, retVal.Count() - 1), Table = ((EnumSynch)idRegister).GetTable(), TypeService = Resources.EnumTypeService.Import, TypeInformation = (Resources.EnumTypeImage)(retVal.Substring(0, 1) == "0" ? 2 : 0) });
                }
            }

            // The post happens once per table, after all items and only if at least one succeeded.
            // If it throws, the exception leaves this method, so Import marks the table as an
            // error with Passo1 set, Passo2 and Passo3 at "0", and the per-item entries already
            // added to ResumeSynch kept.
            if (lstExport.Count > 0)
            {
                RestHelper.PostResponse<ExportResultFormVM>(url, "SynchronizationSvc", lstExport.ToList(), Token.access_token, false);
            }

            return count;
        }

        #region Métodos IMPORT
        /// <summary>
        /// For every active fiscal printer, stamps the printer's code into result.Código_ECF. It
        /// queues a schedule row when none of that printer's 16 TP slots already equals Aliquot and
        /// no row with the same printer and ComandoECF exists. All queued rows are saved together
        /// at the end.
        /// </summary>
        private object Aliquotas(DBModel model, Impressoras_Fiscais___SCHEDULE result, string idSynch, double Aliquot)
        {
            foreach (Impressoras_Fiscais imp in model.Impressoras_Fiscais.Where(a => a.Desativado == false))
            {
                result.Código_ECF = imp.Código;
                if (!model.Impressoras_Fiscais.Any(a => a.Código == result.Código_ECF && (a.TP_01 == Aliquot || a.TP_02 == Aliquot || a.TP_03 == Aliquot || a.TP_04 == Aliquot || a.TP_05 == Aliquot ||
                                                                                          a.TP_06 == Aliquot || a.TP_07 == Aliquot || a.TP_08 == Aliquot || a.TP_09 == Aliquot || a.TP_10 == Aliquot ||
                                                                                          a.TP_11 == Aliquot || a.TP_12 == Aliquot || a.TP_13 == Aliquot || a.TP_14 == Aliquot || a.TP_15 == Aliquot ||
                                                                                          a.TP_16 == Aliquot)))
                {
                    if (!model.Impressoras_Fiscais___SCHEDULE.Any(a => a.Código_ECF == result.Código_ECF && a.ComandoECF == result.ComandoECF))
                    {
                        // The JSON round-trip creates a separate copy per printer. Adding the same
                        // result instance on every pass would track one entity, because the loop
                        // keeps overwriting its Código_ECF.
                        model.Impressoras_Fiscais___SCHEDULE.Add(Resources.DeserializerJson_Content<Impressoras_Fiscais___SCHEDULE>(JsonConvert.SerializeObject(result)));
                    }
                }
            }
            // Runs even when nothing was queued, such as when every active printer already carries
            // the rate. The acknowledgement is still returned then.
            model.SaveChanges();

            // Return is the Código of the deserialized item, not that of any copy added above.
            return new { IdRegister = 21, IdSynch = idSynch, Return = result.Código };
        }

        /// <summary>
        /// Upserts a pump by Código. When a pump with that code exists, its ID is copied onto the
        /// incoming entity first, so the update keeps the stored ID.
        /// </summary>
        private object Bombas(DBModel model, Bombas result, string idSynch)
        {
            try
            {
                Bombas bomba = model.Bombas.FirstOrDefault(a => a.Código == result.Código);
                if( bomba != null)                
                    result.ID = bomba.ID;               

                // SetIdentity gets the entity's ID before the upsert, and ReseedIdentity runs in
                // finally so it follows every call, whether or not the save fails.
                Resources.SetIdentity(model, "Bombas", result.ID);

                model.Bombas.AddOrUpdate(a => a.Código, result);
                model.SaveChanges();

                return new { IdRegister = 18, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                // The rethrow keeps only the message, so ChoiceSetRegister records these failures
                // under its general catch. The same pattern is used by the other handlers that
                // have a try block.
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Bombas");
            }
        }

        /// <summary>
        /// Replaces a gift's child rows wholesale. Raw DELETEs clear the three related tables for
        /// its C007_ID, then every incoming child is marked Added and inserted by SaveChanges.
        /// </summary>
        private object Brindes(DBModel model, C007_Brindes result, string idSynch)
        {
            try
            {
                // ExecuteSqlCommand turns {0} into a SQL parameter and runs at once, apart from
                // SaveChanges. A later save failure therefore does not bring these rows back.
                model.Database.ExecuteSqlCommand("DELETE FROM [C008_Brindes_ProdutosAssociados] WHERE C007_ID = {0}", result.C007_ID);
                model.Database.ExecuteSqlCommand("DELETE FROM [R007_C007_Clientes] WHERE C007_ID = {0}", result.C007_ID);
                model.Database.ExecuteSqlCommand("DELETE FROM [R008_C007_FP] WHERE C007_ID = {0}", result.C007_ID);
                foreach (var item in result.C008_Brindes_ProdutosAssociados)
                {
                    model.Entry(item).State = EntityState.Added;
                }
                foreach (var item in result.R007_C007_Clientes)
                {
                    model.Entry(item).State = EntityState.Added;
                }
                foreach (var item in result.R008_C007_FP)
                {
                    model.Entry(item).State = EntityState.Added;
                }

                Resources.SetIdentity(model, "C007_Brindes", result.C007_ID);

                model.C007_Brindes.AddOrUpdate(a => a.C007_ID, result);

                model.SaveChanges();

                return new { IdRegister = 17, IdSynch = idSynch, Return = result.C007_ID };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "C007_Brindes");
            }
        }

        /// <summary>
        /// Plain upsert on C004_ID, with no identity handling and no child rows.
        /// </summary>
        private object CartaoIdentifid(DBModel model, C004_CartoesIdentFID result, string idSynch)
        {
            model.C004_CartoesIdentFID.AddOrUpdate(a => a.C004_ID, result);
            model.SaveChanges();

            // This acknowledgement reports IdRegister 14.
            return new { IdRegister = 14, IdSynch = idSynch, Return = result.C004_ID };
        }

        /// <summary>
        /// Upserts a credit or debit card and replaces its TEF links. The acknowledgement also
        /// carries Type, "D" when IsCartaoDeDebito is true and "C" otherwise.
        /// </summary>
        private object CartoesCreditoDebito(DBModel model, Cartões_de_Crédito result, string idSynch)
        {
            try
            {
                // The cast of IsCartaoDeDebito to Boolean throws when it has no value, so such an
                // item fails before anything is written.
                string type = ((Boolean)result.IsCartaoDeDebito) ? "D" : "C";
                int count = 0;

                // When Código is empty, the new code is the table's current maximum plus one, or 1
                // for an empty table. With a maximum of 42, the card gets 43; count is local and
                // starts at zero on every call.
                if (string.IsNullOrEmpty(result.Código.ToString()))
                {
                    if (count == 0)
                    {
                        count = (model.Cartões_de_Crédito.FirstOrDefault() != null ? model.Cartões_de_Crédito.Max(a => a.Código) : 0) + 1;
                    }
                    else count++;

                    result.Código = count;
                }

                // Removes the card's existing TEF links by code. The incoming ones are then marked
                // Added, so the link set is replaced rather than merged.
                model.Database.ExecuteSqlCommand("DELETE FROM [R011_Cartao_TEF] WHERE ID_Cartao = {0}", result.Código);
                foreach (var item in result.R011_Cartao_TEF)
                {
                    model.Entry(item).State = EntityState.Added;
                }

                Resources.SetIdentity(model, "Cartões de Crédito", result.Código);
                model.Cartões_de_Crédito.AddOrUpdate(a => a.Código, result);
                model.SaveChanges();
                Resources.ReseedIdentity(model, "Cartões de Crédito");

                // The only acknowledgement in this class that carries a field beyond IdRegister,
                // IdSynch and Return.
                return new { IdRegister = 15, IdSynch = idSynch, Return = result.Código, Type = type };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Cartões de Crédito");
            }
        }

        /// <summary>
        /// Upserts a client and replaces its five kinds of child rows. The client's fields are
        /// normalized before the save.
        /// </summary>
        private object Cliente(DBModel model, Clientes result, string idSynch)
        {
            try
            {
                string code = string.Empty;

                // A missing Código gets the current maximum plus one, zero-padded to six digits:
                // "000041" becomes "000042", and an empty table gives "000001". A stored maximum
                // that is not numeric makes int.Parse throw, which fails the item.
                if (string.IsNullOrEmpty(result.Código))
                {
                    if (string.IsNullOrEmpty(code))
                    {
                        string lastCode = model.Clientes.Max(a => a.Código);
                        if (lastCode == null) code = (1).ToString("000000");
                        else code = (int.Parse(lastCode) + 1).ToString("000000");
                    }
                    else
                        code = (int.Parse(code) + 1).ToString("000000");

                    result.Código = code;
                }

                // The trigger named here is on Produtos. It stays disabled through the save, is
                // re-enabled afterwards, and is re-enabled again in finally so it comes back even
                // when the save throws.
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Produtos_Update_ID ON Produtos");

                // These raw DELETEs run at once and clear the children keyed by the client code.
                // The incoming children are re-added below.
                model.Database.ExecuteSqlCommand("DELETE FROM [Dependentes] WHERE Cliente = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM [C013_CartoesFidelidade] WHERE C013_IDCliente = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM [Clientes - Valores Personalizados] WHERE Cliente = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM [C001_Clientes_DiasDeFaturamento] WHERE IDCliente = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM [C011_Clientes_AutorizadosDownloadXML] WHERE Cliente_Id = {0}", result.Código);

                // Applies the shared formatting helpers to city, documents, postal code and every
                // phone field before the save.
                result.Cidade = FenteDex.Framework.Infra.Extensions.Extensions.RemoveSymbolsDiacritics(result.Cidade);
                result.CPF = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CPF);
                result.CGC = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CGC);
                result.CEP = FenteDex.Framework.Infra.Extensions.Extensions.ToCEP(result.CEP);
                result.Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone1);
                result.Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone2);
                result.Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone3);
                result.FAX = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.FAX);
                result.Referência_Financeira_Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Financeira_Telefone1);
                result.Referência_Financeira_Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Financeira_Telefone2);
                result.Referência_Financeira_Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Financeira_Telefone3);
                result.Referência_Financeira_Telefone4 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Financeira_Telefone4);
                result.Referência_Financeira_Telefone5 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Financeira_Telefone5);
                result.Referência_Pessoal_Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Pessoal_Telefone1);
                result.Referência_Pessoal_Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Pessoal_Telefone2);
                result.Referência_Pessoal_Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Pessoal_Telefone3);
                result.Referência_Pessoal_Telefone4 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referência_Pessoal_Telefone4);

                // Upper-cases the marital status and appends "(A)", so "casado" is stored as
                // "CASADO(A)". An empty value is left as it is.
                if (!string.IsNullOrEmpty(result.Estado_Civil))
                    result.Estado_Civil = result.Estado_Civil.ToUpper() + "(A)";

                // For the first three child sets, each incoming item is marked Added and given the
                // client's code as its key. An empty set is replaced by null. The last two sets
                // keep whatever key came in the JSON.
                if (result.Clientes___Valores_Personalizados.Count > 0)
                    foreach (var item in result.Clientes___Valores_Personalizados)
                    {
                        model.Entry(item).State = EntityState.Added;
                        item.Cliente = result.Código;
                    }
                else result.Clientes___Valores_Personalizados = null;

                if (result.C013_CartoesFidelidade.Count > 0)
                    foreach (var item in result.C013_CartoesFidelidade)
                    {
                        model.Entry(item).State = EntityState.Added;
                        item.C013_IDCliente = result.Código;
                    }
                else result.C013_CartoesFidelidade = null;

                if (result.Dependentes.Count > 0)
                    foreach (var item in result.Dependentes)
                    {
                        model.Entry(item).State = EntityState.Added;
                        item.Cliente = result.Código;

                        // A numeric Veículo is run through ToCpfCnpj when the client's CPF is a
                        // CPF or its CGC is a CNPJ. Otherwise it is stored as received.
                        if (item.Veículo.IsNumeric())
                        {
                            if (FenteDex.Framework.Infra.Extensions.Extensions.KindOfDocument(result.CPF) == FenteDex.Framework.Infra.Extensions.Extensions.CPFCNPJ.CPF)
                                item.Veículo = string.IsNullOrEmpty(item.Veículo) ? string.Empty : FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(item.Veículo);
                            else if (FenteDex.Framework.Infra.Extensions.Extensions.KindOfDocument(result.CGC) == FenteDex.Framework.Infra.Extensions.Extensions.CPFCNPJ.CNPJ)
                                item.Veículo = string.IsNullOrEmpty(item.Veículo) ? string.Empty : FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(item.Veículo);
                        }                       
                    }
                else result.Dependentes = null;

                if (result.C001_Clientes_DiasDeFaturamento.Count > 0)
                    foreach (var item in result.C001_Clientes_DiasDeFaturamento)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                else result.C001_Clientes_DiasDeFaturamento = null;

                if (result.C011_Clientes_AutorizadosDownloadXML.Count > 0)
                    foreach (var item in result.C011_Clientes_AutorizadosDownloadXML)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                else result.C011_Clientes_AutorizadosDownloadXML = null;

                // Set to the current local time on every import, whether or not any client data
                // changed.
                result.SynchExport_Stamp = DateTime.Now;

                model.Clientes.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Produtos_Update_ID ON Produtos");

                return new { IdRegister = 7, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Produtos_Update_ID ON Produtos");
            }
        }

        /// <summary>
        /// Upserts a checking account. Its bank is matched by Código: an unknown bank is upserted
        /// from the nested object, and a known one replaces the nested object, so the stored bank
        /// row is reused.
        /// </summary>
        private object ContaCorrente(DBModel model, Contas_Correntes result, string idSynch)
        {
            Bancos banco = model.Bancos.FirstOrDefault(a => a.Código == result.Bancos.Código);
            if (banco == null)
                model.Bancos.AddOrUpdate(a => a.Código, result.Bancos);

            if (banco != null)
            {
                result.Bancos = banco;
                // Marks the already loaded bank as Modified. The save then writes back its stored
                // values instead of inserting the incoming copy.
                model.Entry(result.Bancos).State = EntityState.Modified;
            }

            result.Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone1);
            result.Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone2);
            result.Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone3);

            model.Contas_Correntes.AddOrUpdate(a => a.Código, result);
            model.SaveChanges();

            return new { IdRegister = 5, IdSynch = idSynch, Return = result.Código };
        }

        /// <summary>
        /// Same six-digit code generation as Cliente and the same field normalization, followed by
        /// a plain upsert by Código with no identity handling or child rows.
        /// </summary>
        private object Factory(DBModel model, Factory result, string idSynch)
        {
            if (string.IsNullOrEmpty(result.Código))
            {
                string code = string.Empty;

                if (string.IsNullOrEmpty(code))
                {
                    string lastCode = model.Factory.Max(a => a.Código);
                    if (lastCode == null) code = (1).ToString("000000");
                    else code = (int.Parse(lastCode) + 1).ToString("000000");
                }
                else
                    code = (int.Parse(code) + 1).ToString("000000");

                result.Código = code;
            }

            result.Cidade = FenteDex.Framework.Infra.Extensions.Extensions.RemoveSymbolsDiacritics(result.Cidade);
            result.CPF = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CPF);
            result.CGC = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CGC);
            result.CEP = FenteDex.Framework.Infra.Extensions.Extensions.ToCEP(result.CEP);
            result.Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone1);
            result.Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone2);
            result.Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone3);
            result.FAX = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.FAX);

            model.Factory.AddOrUpdate(a => a.Código, result);
            model.SaveChanges();

            return new { IdRegister = 10, IdSynch = idSynch, Return = result.Código };
        }

        /// <summary>
        /// Upserts a holiday by Código, which is also the value handed to SetIdentity.
        /// ReseedIdentity follows in finally.
        /// </summary>
        private object Feriado(DBModel model, Feriados result, string idSynch)
        {
            try
            {
                Resources.SetIdentity(model, "Feriados", result.Código);

                model.Feriados.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                // This acknowledgement reports IdRegister 1.
                return new { IdRegister = 1, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Feriados");
            }
        }

        /// <summary>
        /// Generates a missing code the way Cliente does and reuses the stored ID of an existing
        /// supplier with the same code. It then normalizes the fields and upserts by Código.
        /// </summary>
        private object Fornecedores(DBModel model, Fornecedores result, string idSynch)
        {
            try
            {
                if (string.IsNullOrEmpty(result.Código))
                {
                    string code = string.Empty;

                    if (string.IsNullOrEmpty(code))
                    {
                        string lastCode = model.Fornecedores.Max(a => a.Código);
                        if (lastCode == null) code = (1).ToString("000000");
                        else code = (int.Parse(lastCode) + 1).ToString("000000");
                    }
                    else
                        code = (int.Parse(code) + 1).ToString("000000");

                    result.Código = code;
                }

                Fornecedores forn = model.Fornecedores.FirstOrDefault(a => a.Código == result.Código);
                if (forn != null)
                    result.ID = forn.ID;

                result.Cidade = FenteDex.Framework.Infra.Extensions.Extensions.RemoveSymbolsDiacritics(result.Cidade);
                result.CPF = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CPF);
                result.CGC = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CGC);
                result.CEP = FenteDex.Framework.Infra.Extensions.Extensions.ToCEP(result.CEP);
                result.Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone1);
                result.Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone2);
                result.Telefone3 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone3);
                result.FAX = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.FAX);

                // For a new supplier, ID still holds whatever the JSON supplied, since no stored
                // row was found to copy from.
                Resources.SetIdentity(model, "Fornecedores", result.ID);

                model.Fornecedores.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return new { IdRegister = 8, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Fornecedores");
            }
        }

        /// <summary>
        /// Upserts an employee. Its job title is matched by Código; a missing title is inserted and
        /// saved first, so it exists before the employee row is written.
        /// </summary>
        private object Funcionarios(DBModel model, Funcionários result, string idSynch)
        {
            try
            {
                if (string.IsNullOrEmpty(result.Código))
                {
                    string code = string.Empty;

                    if (string.IsNullOrEmpty(code))
                    {
                        string lastCode = model.Funcionários.Max(a => a.Código);
                        if (lastCode == null) code = (1).ToString("000000");
                        else code = (int.Parse(lastCode) + 1).ToString("000000");
                    }
                    else
                        code = (int.Parse(code) + 1).ToString("000000");

                    result.Código = code;
                }

                Cargos cargo = model.Cargos.FirstOrDefault(a => a.Código == result.Cargos.Código);
                if (cargo == null)
                {
                    // The title is inserted with the employee's Cargo value as its identity. Its
                    // reseed happens right after the save and again in finally.
                    Resources.SetIdentity(model, "Cargos", (int)result.Cargo);
                    model.Cargos.AddOrUpdate(a => a.Código, result.Cargos);
                    model.SaveChanges();
                    Resources.ReseedIdentity(model, "Cargos");

                }


                // An existing title replaces the nested object and is marked Modified, so the
                // employee links to the stored row instead of a new one.
                if (cargo != null)
                {
                    result.Cargos = cargo;
                    model.Entry(result.Cargos).State = EntityState.Modified;
                }

                result.Cidade = FenteDex.Framework.Infra.Extensions.Extensions.RemoveSymbolsDiacritics(result.Cidade);
                result.CPF = FenteDex.Framework.Infra.Extensions.Extensions.ToCpfCnpj(result.CPF);
                // CEP goes through ToCEP, as in the other handlers.
                result.CEP = FenteDex.Framework.Infra.Extensions.Extensions.ToCEP(result.CEP);
                result.Telefone1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone1);
                result.Telefone2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Telefone2);
                result.Celular1 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Celular1);
                result.Celular2 = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Celular2);
                result.Referencia_Comercial_Telefone = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referencia_Comercial_Telefone);
                result.Referencia_Pessoal_Telefone = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referencia_Pessoal_Telefone);
                result.Referencia_Profissional_Telefone = FenteDex.Framework.Infra.Extensions.Extensions.ToPhone(result.Referencia_Profissional_Telefone);

                // No SetIdentity call precedes this upsert. The finally block reseeds Cargos, not
                // the employee table.
                model.Funcionários.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return new { IdRegister = 9, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Cargos");
            }
        }

        /// <summary>
        /// Código is text here and is parsed to int only for SetIdentity. A non-numeric code
        /// throws, and the item fails before the upsert.
        /// </summary>
        private object ModeloBoletoBancario(DBModel model, Modelo___Boletos_Bancários result, string idSynch)
        {
            try
            {
                Resources.SetIdentity(model, "Modelo - Boletos Bancários", (int.Parse(result.Código)));

                model.Modelo___Boletos_Bancários.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return new { IdRegister = 11, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Modelo - Boletos Bancários");
            }
        }

        /// <summary>
        /// The ID goes to SetIdentity while the upsert matches on Código.
        /// </summary>
        private object ModeloNfe(DBModel model, Modelo___Notas_Fiscais result, string idSynch)
        {
            try
            {
                Resources.SetIdentity(model, "Modelo - Notas Fiscais", result.ID);

                model.Modelo___Notas_Fiscais.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return new { IdRegister = 3, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Modelo - Notas Fiscais");
            }
        }

        /// <summary>
        /// Plain upsert by Código, with no identity handling, child rows or try block.
        /// </summary>
        private object PlanoDeContas(DBModel model, Plano_de_Contas result, string idSynch)
        {
            model.Plano_de_Contas.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return new { IdRegister = 2, IdSynch = idSynch, Return = result.Código };
        }

        /// <summary>
        /// Upserts a product. It first makes sure its unit of measure, group and subgroup exist,
        /// then replaces its CFOP, unit-conversion and composition rows, and finally maps its
        /// PIS/COFINS references to local ids.
        /// </summary>
        private object Produtos(DBModel model, Produtos result, string idSynch)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Produtos_Update_ID ON Produtos");

                // All three lookups use natural keys: the unit by its C003_Unidade text, and the
                // group and subgroup by Código.
                C003_UnidadesDeMedida um = model.C003_UnidadesDeMedida.FirstOrDefault(a => a.C003_Unidade == result.C003_UnidadesDeMedida.C003_Unidade);
                Grupos grupo = model.Grupos.FirstOrDefault(a => a.Código == result.Grupos.Código);
                SubGrupos subgrupo = model.SubGrupos.FirstOrDefault(a => a.Código == result.SubGrupos.Código);

                if (um == null)
                {
                    // Zeroing the ID lets the database assign a new one, because the upsert
                    // matches units by their text rather than their ID.
                    result.C003_UnidadesDeMedida.C003_ID = 0;
                    model.C003_UnidadesDeMedida.AddOrUpdate(a => a.C003_Unidade, result.C003_UnidadesDeMedida);
                    model.SaveChanges();
                }

                if (grupo == null)
                {
                    // Groups and subgroups are inserted using the product's Grupo and SubGrupo
                    // values as identity. Each is saved at once, before the product.
                    Resources.SetIdentity(model, "Grupos", (int)result.Grupo);
                    model.Grupos.AddOrUpdate(a => a.Código, result.Grupos);
                    model.SaveChanges();
                    Resources.ReseedIdentity(model, "Grupos");
                }

                if (subgrupo == null)
                {
                    Resources.SetIdentity(model, "SubGrupos", (int)result.SubGrupo);
                    model.SubGrupos.AddOrUpdate(a => a.Código, result.SubGrupos);
                    model.SaveChanges();
                    Resources.ReseedIdentity(model, "SubGrupos");
                }

                // Found lookups replace the nested objects and are marked Modified, so SaveChanges
                // updates the stored rows instead of inserting duplicates.
                if (um != null)
                {
                    result.C003_UnidadesDeMedida = um;
                    model.Entry(result.C003_UnidadesDeMedida).State = EntityState.Modified;
                }

                if (grupo != null)
                {
                    result.Grupos = grupo;
                    model.Entry(result.Grupos).State = EntityState.Modified;
                }

                if (subgrupo != null)
                {
                    result.SubGrupos = subgrupo;
                    model.Entry(result.SubGrupos).State = EntityState.Modified;
                }

                // The raw DELETEs run at once. Together with the Added markings below, they
                // replace the three child sets with the incoming ones.
                model.Database.ExecuteSqlCommand("DELETE FROM R001_ProdutosComercializados_CFOP WHERE IDProduto = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM C010_Produtos_TabelaDePara_UnidadesDeMedida WHERE IDProduto = {0}", result.Código);
                model.Database.ExecuteSqlCommand("DELETE FROM ProdutosCompostos WHERE IDProduto = {0}", result.Código);

                foreach (var item in result.R001_ProdutosComercializados_CFOP)
                {
                    model.Entry(item).State = EntityState.Added;
                }
                foreach (var item in result.C010_Produtos_TabelaDePara_UnidadesDeMedida)
                {
                    model.Entry(item).State = EntityState.Added;
                }
                foreach (var item in result.ProdutosCompostos)
                {
                    model.Entry(item).State = EntityState.Added;
                }

                // Reuses the stored ID when a product with this code exists, so the identity value
                // passed below matches the stored row.
                Produtos prod = model.Produtos.FirstOrDefault(a => a.Código == result.Código);
                if (prod != null)
                    result.ID = prod.ID;

                if( result.C009_TabelasEFD_PISCOFINS != null)
                {
                    // Looks up the local table row by code, parent code and CST and stores its
                    // C009_ID in C009_ID_COFINS. No match makes FirstOrDefault return null and the
                    // .C009_ID read throw, which fails the item.
                    result.C009_ID_COFINS = model.C009_TabelasEFD_PISCOFINS.FirstOrDefault(a => a.C009_Codigo == result.C009_TabelasEFD_PISCOFINS.C009_Codigo && a.C009_CodigoPai == result.C009_TabelasEFD_PISCOFINS.C009_CodigoPai && a.C009_CST == result.C009_TabelasEFD_PISCOFINS.C009_CST).C009_ID;
                    // Clearing the navigation property keeps Entity Framework from inserting the
                    // incoming table object; only the id found above is saved.
                    result.C009_TabelasEFD_PISCOFINS = null;
                }

                if(result.C009_TabelasEFD_PISCOFINS1 != null)
                {
                    // Same lookup for the second PIS/COFINS reference, whose id goes into
                    // C009_ID_PIS.
                    result.C009_ID_PIS = model.C009_TabelasEFD_PISCOFINS.FirstOrDefault(a => a.C009_Codigo == result.C009_TabelasEFD_PISCOFINS1.C009_Codigo && a.C009_CodigoPai == result.C009_TabelasEFD_PISCOFINS1.C009_CodigoPai && a.C009_CST == result.C009_TabelasEFD_PISCOFINS1.C009_CST).C009_ID;
                    result.C009_TabelasEFD_PISCOFINS1 = null;
                }

                Resources.SetIdentity(model, "Produtos", result.ID);

                model.Produtos.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                // Like the other handlers, this returns an IdRegister/IdSynch object. That object
                // is what gets posted back.
                return new { IdRegister = 12, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // Reseeds all three tables and re-enables the trigger on every exit, including the
                // early ones before any insert was tried.
                Resources.ReseedIdentity(model, "Grupos");
                Resources.ReseedIdentity(model, "SubGrupos");
                Resources.ReseedIdentity(model, "Produtos");
                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Produtos_Update_ID ON Produtos");
            }
        }

        /// <summary>
        /// Replaces a measuring table's value rows. They are deleted by table code, and the
        /// incoming rows are marked Added before the table itself is upserted by Codigo.
        /// </summary>
        private object ReguaMedicao(DBModel model, TabelaReguaMedicao result, string idSynch)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DELETE FROM TabelaReguaMedicao_Valores WHERE Tabela = {0}", result.Codigo);

                foreach (var item in result.TabelaReguaMedicao_Valores)
                {
                    model.Entry(item).State = EntityState.Added;
                }

                Resources.SetIdentity(model, "TabelaReguaMedicao", result.Codigo);

                model.TabelaReguaMedicao.AddOrUpdate(a => a.Codigo, result);

                model.SaveChanges();

                return new { IdRegister = 4, IdSynch = idSynch, Return = result.Codigo };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "TabelaReguaMedicao");
            }
        }

        /// <summary>
        /// Upserts a tank by Código with the product-link trigger disabled. A stored tank's ID is
        /// copied onto the incoming entity, and the export stamp is set to now.
        /// </summary>
        private object Tanques(DBModel model, Tanques result, string idSynch)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Tanques_Update_ProdutoLink ON Tanques");

                Tanques tnk = model.Tanques.FirstOrDefault(a => a.Código == result.Código);
                if (tnk != null)                
                    result.ID = tnk.ID;

                Resources.SetIdentity(model, "Tanques", result.ID);

                result.SynchExport_Stamp = DateTime.Now;

                model.Tanques.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return new { IdRegister = 16, IdSynch = idSynch, Return = result.Código };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Tanques");
                // Runs after the reseed in finally, so the trigger is re-enabled even when the
                // save throws.
                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Tanques_Update_ProdutoLink ON Tanques");
            }
        }

        /// <summary>
        /// Replaces a shift's employee links. The raw DELETE and INSERT statements run after
        /// SaveChanges, so the Turnos row exists before the links are inserted.
        /// </summary>
        private object Turnos(DBModel model, Turnos result, string idSynch, string[] IDFuncionarios)
        {
            model.Turnos.AddOrUpdate(a => a.Código, result);
            model.SaveChanges();

            model.Database.ExecuteSqlCommand("DELETE FROM R013_ControleTurnoPorFuncionario WHERE IDCaixa = {0}", result.Código);

            // A null IDFuncionarios makes this loop throw after the shift is already saved,
            // failing the item while leaving the shift row stored and its links deleted.
            foreach (var item in IDFuncionarios)
            {
                // Empty entries are skipped. Each remaining id becomes its own parameterized
                // INSERT, run immediately.
                if (!string.IsNullOrEmpty(item))
                    model.Database.ExecuteSqlCommand("INSERT INTO R013_ControleTurnoPorFuncionario (IDFuncionario,IDCaixa) VALUES ({0}, {1})", item, result.Código);
            }
            model.SaveChanges();
            // This acknowledgement reports IdRegister 20.
            return new { IdRegister = 20, IdSynch = idSynch, Return = result.Código };
        }
        #endregion

        #endregion
    }

}
