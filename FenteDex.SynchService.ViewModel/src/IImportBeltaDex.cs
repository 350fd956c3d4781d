/*
 * Imports rows from a remote web service into the local point-of-sale database, and builds the SQL
 * scripts that prepare that database for synchronisation or remove that preparation. Import walks
 * every EnumSynch entry in declaration order. For each entry it fetches a JSON package, hands it
 * to ChoiceSetRegister, and records three counts per entry. ChoiceSetRegister sends each record to
 * a per-table handler, each with a fresh DBModel, then posts the keys it saved back to the same
 * service method. DataBase builds scripts from the same enum attributes, and UpdateDB registers
 * the replication connection with the export service once per instance. Both enums are walked by
 * casting 0..Length-1 to the enum, so their values must stay contiguous from zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;

using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.UpdateService;

using FenteDex.SynchService.ModelPdv;


namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Implements IImport for the import direction. Per-run results are collected in objPrintReport
    /// rows, and per-record results go into the shared Base.ResumeSynch list, which Import clears
    /// of earlier Import entries at the start of each run.
    /// </summary>
    public class IImportBeltaDex : IImport
    {

        #region Globals

        /// <summary>
        /// Set only after both UpdateBdWs posts succeed, so UpdateDB keeps retrying on later calls
        /// until one attempt gets through.
        /// </summary>
        private bool IsUpdatedBd;

        /// <summary>
        /// Backing field for Log, filled on the first read unless the setter has supplied an event
        /// log first.
        /// </summary>
        private EventLog _log;

        /// <summary>
        /// Column name passed to the add, clear, index and drop stamp templates, and to both
        /// trigger templates as the column the triggers work with.
        /// </summary>
        private const string CONST_NameColumnStamp = "SynchImport_Stamp";

        /// <summary>
        /// Index name used both when the stamp index is created and when it is dropped, so the two
        /// scripts stay paired.
        /// </summary>
        private const string CONST_NameIndexColumnStamp = "Idx_SynchImport_Stamp";

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new list on every read by casting each integer from 0 to the member count minus
        /// one to EnumSynch. This works only because EnumSynch starts at 0 and has no explicit
        /// gaps; with 22 members it yields values 0 through 21.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> enumList = new List<Enum>();

                for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
                {
                    enumList.Add((EnumSynch)i);
                }

                return enumList;
            }
        }

        /// <summary>
        /// Opens the event log lazily, so the source is only checked or created when something is
        /// first written.
        /// </summary>
        private EventLog Log
        {
            get
            {
                if (_log == null)
                {
                    // When the "SS - FenteDex" log is missing, an event source bound to that log
                    // is created first, so the EventLog opened next has a source to write under.
                    if (!EventLog.Exists("SS - FenteDex"))
                    {
                        EventLog.CreateEventSource(new EventSourceCreationData(string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Import.GetStringValue()), "SS - FenteDex"));
                    }

                    // The source name is built with the same format string as in
                    // CreateEventSource, so the two match.
                    _log = new EventLog("SS - FenteDex", System.Environment.MachineName, string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Import.GetStringValue()));
                    // Sets the log to overwrite old entries when it is full. Some hosts reject
                    // this call with NotSupportedException, and that case is ignored so logging
                    // still works.
                    try { _log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }

                return _log;
            }
            // Lets a caller supply its own EventLog, which bypasses the lazy creation above.
            set { _log = value; }
        }

        #endregion

        #region Constructor

        public IImportBeltaDex()
        {
            
        }

        #endregion

        #region Functions

        /// <summary>
        /// A new DBModel is created on every call, but it is only read when the flag is still
        /// false. UpdateBdWs uses it to fetch the company CNPJ for the connection name.
        /// </summary>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
            DBModel model = new DBModel();

            if (!IsUpdatedBd)
            {
                UpdateBdWs(model, fileConfig);
            }

        }

        /// <summary>
        /// Builds a SQL script for the chosen option and runs it when a connection string is given.
        /// Either way, on return the ref argument holds the generated script instead of the
        /// connection string, so a caller can pass an empty string just to get the script text
        /// back.
        /// </summary>
        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                switch (options)
                {
                    // The order here is needed: the stamp and Synch_ID columns are added before
                    // the triggers and indexes that refer to them are created.
                    case Resources.EnumInterfaceOptionsBD.Update:

                        sb.AppendLine(AddColumns());

                        sb.AppendLine(AddSynchID());

                        sb.AppendLine(Triggers());

                        sb.AppendLine(AddIndexColumns());

                        break;

                    // Emits one StampUpdateClear statement per EnumSynch table that has a table
                    // name.
                    case Resources.EnumInterfaceOptionsBD.ClearStamp:

                        sb.AppendLine(UpdateClearStamp());

                        break;

                    // Tear-down runs in the order of the numeric suffixes: triggers, then both
                    // kinds of index, then stamp columns, then the Synch_ID indexes and columns.
                    // Objects that depend on a column are removed before the column itself.
                    case Resources.EnumInterfaceOptionsBD.Destroy:

                        sb.AppendLine(DestroyTriggers_001());

                        sb.AppendLine(DestroyIndexs_002());

                        sb.AppendLine(DestroyColumns_003());

                        sb.AppendLine(DestroyIndexsGuidID_004());

                        sb.AppendLine(DestroyColumnsGuidID_005());

                        break;

                }

                // An options value not handled by the switch leaves the builder empty, so an empty
                // script is still sent when a connection string is present.
                if (!string.IsNullOrEmpty(stringConnection))
                {
                    SqlConnection cnn = new SqlConnection(stringConnection);

                    cnn.Open();

                    // The whole script is sent in one ExecuteScript call on the opened connection.
                    // How it is split into batches is up to that helper.
                    Resources.ExecuteScript(sb.ToString(), cnn);

                    cnn.Dispose();

                    cnn.Close();
                }

                // Overwrites the caller's connection string with the script text, even when the
                // option produced nothing.
                stringConnection = sb.ToString();
            }
            catch (SqlException ex)
            {
                // Both handlers rethrow as a plain Exception carrying only the message, so callers
                // see neither the SqlException type nor its error number.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs one full import pass. Configuration errors are written to the event log, not
        /// thrown. Per-entry errors become error rows in the report. The finally block always
        /// writes the event-log report and the log file, even when the pass stops early and the
        /// list is empty.
        /// </summary>
        public void Import(SettingConfig_SS fileConfig)
        {
            List<objPrintReport> ls = new List<objPrintReport>();

            try
            {
                DBModel model = new DBModel();

                // The import service URL and all four replication settings are required. Missing
                // values throw here, which sends control to the outer catch before any entry is
                // fetched.
                if (string.IsNullOrEmpty(fileConfig.SettingRpWsImport))
                {
                    throw new InvalidOperationException("Serviço sem parametrização de URL do WebService de Importação para busca dos registros.");
                }
                else if (string.IsNullOrEmpty(fileConfig.SettingRpDataBase) || string.IsNullOrEmpty(fileConfig.SettingRpServer) ||
                         string.IsNullOrEmpty(fileConfig.SettingRpPassword) || string.IsNullOrEmpty(fileConfig.SettingRpUserId))
                {
                    throw new InvalidOperationException("Serviço sem parametrização de Banco de Replicação para a Importação de busca dos registros.");
                }

                // The company identifier returned here is used in the connection name sent to the
                // service and again in ChoiceSetRegister's acknowledgement.
                string cnpj = Resource_BeltaDex.ValidationsCompanie(model, fileConfig);

                #region WebServices

                // Removes only the Import entries left by an earlier pass, so entries from other
                // service types stay in the shared list.
                Base.ResumeSynch.RemoveAll(r => r.TypeService == Resources.EnumTypeService.Import);

                // Entries are processed in EnumSynch order, so RemocaoDeRegistros (value 0) runs
                // before every table import in the same pass.
                for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
                {
                    IList registers = null;

                    string message = string.Empty;

                    List<string> syncIds = new List<string>();

                    int failures = 0;

                    // Each report row starts with all three steps at "0", so an entry that fails
                    // before the counts are set still reports zeros.
                    objPrintReport pt = new objPrintReport();

                    pt.Passo1 = "0";
                    pt.Passo2 = "0";
                    pt.Passo3 = "0";
                    pt.id = i;
                    pt.NameDisplay = Enumerator.GetDisplay((EnumSynch)i);

                    try
                    {
                        #region Methods

                        // The query is split over the last two arguments: the service path from
                        // GetWS ends in "/Get?nameCnn=", and the next argument carries the
                        // "DBModel" connection name and the json extension. How RestHelper joins
                        // them is decided there.
                        registers = RestHelper.GetResponse<IList>(fileConfig.SettingRpWsImport, Enumerator.GetWS((EnumSynch)i) + String.Format("/Get?nameCnn="), "DBModel" + cnpj + "&ext=json");

                        // Passo1 is the number of records fetched. A null response throws here and
                        // is reported through the general catch below.
                        pt.Passo1 = registers.Count.ToString();

                        if (registers.Count > 0)
                        {
                            // Returns how many records of the package failed. The records that
                            // succeeded have already been acknowledged to the service inside that
                            // call.
                            failures = ChoiceSetRegister(cnpj, registers, i, fileConfig.SettingRpWsImport);

                            // The first character of every message is a status flag: "1" for
                            // success and "0" for error. The finally block strips it off and turns
                            // it into IsError.
                            message = "1Importado pacote com Sucesso!";

                            // Waits half a second after each non-empty package before the next
                            // entry is fetched. Entries with nothing to import skip the pause.
                            Thread.Sleep(500);
                        }
                        else
                        {
                            message = "1Sem atualização!";
                        }

                        // Passo2 is the number imported and Passo3 the number that failed. For
                        // example, 10 fetched with 2 failures gives "10", "8" and "2".
                        pt.Passo2 = (registers.Count - failures).ToString();
                        pt.Passo3 = failures.ToString();

                        #endregion

                    }
                    catch (FaultException ex)
                    {
                        // A FaultException from the service is reported with the "WebService()"
                        // prefix. Other exceptions fall to the next handler. In both cases the
                        // loop moves on to the next entry.
                        message = "0WebService() " + ex.Message;
                    }
                    catch (Exception ex)
                    {
                        message = "0ExceçãoGeral() " + ex.Message;
                    }

                    finally
                    {
                        // Strips the leading flag character, so "1Sem atualização!" is shown as
                        // "Sem atualização!" with IsError false.
                        pt.Message = message.Substring(1, message.Count() - 1);
                        pt.IsError = message.Substring(0, 1) == "0";
                        ls.Add(pt);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Only errors outside the per-entry try land here, mainly the configuration checks
                // and the company validation. They are written as a single error entry.
                Log.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                // Runs whether or not the pass finished, so a partial run still reports the rows
                // it did collect.
                Resources.CreateReportEventLog(Resources.EnumTypeService.Import, ls, Log);
                Resources.CreateLogFile(Resources.EnumTypeService.Import, Base.ResumeSynch);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Registers the replication database credentials with the export service and then asks it
        /// to update its database. The connection must be registered before the update request
        /// refers to it, so the order of the two posts matters.
        /// </summary>
        private void UpdateBdWs(DBModel model, SettingConfig_SS fileConfig)
        {
            try
            {
                // The connection name is "DBModel" plus the first company's CNPJ after
                // RemoveIlegalChars. The stored password is decrypted with Cripto.DoDecryption
                // before it is sent.
                CredentialsServiceInfo ws = new CredentialsServiceInfo()
                {
                    ConnectionStringName = "DBModel" + model.Empresa.First().CNPJ.RemoveIlegalChars(),
                    DataBase = fileConfig.SettingRpDataBase,
                    DataSource = fileConfig.SettingRpServer,
                    Password = Cripto.DoDecryption(fileConfig.SettingRpPassword),
                    UserId = fileConfig.SettingRpUserId
                };

                // Both posts go to the export service URL (SettingRpWsExport), not the import URL
                // checked in Import.
                RestHelper.PostResponse<CredentialsServiceInfo>(fileConfig.SettingRpWsExport, "AddOrUpdateConnection", ws);

                RestHelper.PostResponse<CredentialsServiceInfo>(fileConfig.SettingRpWsExport, "AtualizaBD", ws);

                // Reached only after both posts return without throwing. Any earlier exception,
                // including First() on an empty Empresa set, leaves the flag false.
                IsUpdatedBd = true;
            }
            catch (Exception)
            {
                // The cause of the failure is not kept; every failure becomes this single
                // InvalidOperationException message.
                throw new InvalidOperationException("Não foi possivel atualizar o banco de dados do servidor atraves do WebService.");
            }
        }

        private string AlterTables()
        {
            return "ALTER TABLE S023_Movimentacao_Sincronizada ALTER COLUMN S023_Registro NVARCHAR(250) NOT NULL " +
                   "GO " +
                   "ALTER TABLE S023_Movimentacao_Sincronizada ALTER COLUMN S023_Id NVARCHAR(50) NOT NULL " +
                   "GO ";
        }

        /// <summary>
        /// Builds trigger DDL for each EnumSynch entry that has a trigger name. Entries whose name
        /// is null or empty, such as RemocaoDeRegistros, ConfiguracoesPdvAutomacao and Tanques, get
        /// no trigger.
        /// </summary>
        private string Triggers()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                // Entries flagged by GetIsAddTgrDel use the six-argument TriggerDelAndUpdt
                // template, which also receives the update filter and the "FenteDex.SynchService"
                // text. Other entries with a trigger name use the four-argument TriggerUpdt
                // template.
                if (!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)i)) && Enumerator.GetIsAddTgrDel((EnumSynch)i))
                {
                    sb.AppendLine(String.Format(Properties.Resources.TriggerDelAndUpdt,
                                                Enumerator.GetTrigger((EnumSynch)i),
                                                Enumerator.GetTable((EnumSynch)i),
                                                Enumerator.GetColumnPk((EnumSynch)i),
                                                CONST_NameColumnStamp,
                                                Enumerator.GetFilterTriggerUpdt((EnumSynch)i),
                                                "FenteDex.SynchService"));
                }
                else if(!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.TriggerUpdt, Enumerator.GetTrigger((EnumSynch)i), Enumerator.GetTable((EnumSynch)i), Enumerator.GetColumnPk((EnumSynch)i), CONST_NameColumnStamp));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits one AddColumns statement per EnumSynch entry with a table name. EnumSynchAux
        /// tables are not given the stamp column.
        /// </summary>
        private string AddColumns()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddColumns, Enumerator.GetTable((EnumSynch)i), CONST_NameColumnStamp));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates the stamp index on every EnumSynch table. Synch_ID indexes are created only for
        /// IsCreateID entries, from both enums.
        /// </summary>
        private string AddIndexColumns()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddIndexColumns, Enumerator.GetTable((EnumSynch)i), CONST_NameColumnStamp, CONST_NameIndexColumnStamp));
                }

                // Both enums list Créditos Recebidos, CreditosRecebidos_CC and Créditos with
                // IsCreateID, so those tables get the AddIndexGuid statement twice in one script.
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)) && Enumerator.IsCreateID((EnumSynch)i))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddIndexGuid, Enumerator.GetTable((EnumSynch)i), "Synch_ID", "idxSynch_ID"));
                }
            }

            // EnumSynchAux is used only for Synch_ID structures. Its tables get no stamp column,
            // index or trigger.
            for (int i = 0; i < Enum.GetValues(typeof(EnumSynchAux)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)i)) && Enumerator.IsCreateID((EnumSynchAux)i))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddIndexGuid, Enumerator.GetTable((EnumSynchAux)i), "Synch_ID", "idxSynch_ID"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds the Synch_ID column only where IsCreateID is set and a primary-key column name is
        /// known, in both enums. The three tables listed in both enums again get the statement
        /// twice.
        /// </summary>
        private string AddSynchID()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (Enumerator.IsCreateID((EnumSynch)i) && !string.IsNullOrEmpty(Enumerator.GetColumnPk((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddSynchID, Enumerator.GetTable((EnumSynch)i), "Synch_ID"));
                }
            }

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynchAux)).Length; i++)
            {
                if (Enumerator.IsCreateID((EnumSynchAux)i) && !string.IsNullOrEmpty(Enumerator.GetColumnPk((EnumSynchAux)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.AddSynchID, Enumerator.GetTable((EnumSynchAux)i), "Synch_ID"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits one StampUpdateClear statement per EnumSynch table. This is the only content of
        /// the ClearStamp script.
        /// </summary>
        private string UpdateClearStamp()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.StampUpdateClear, Enumerator.GetTable((EnumSynch)i), CONST_NameColumnStamp));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Drops every trigger that Triggers could have created, because it applies the same
        /// non-empty-name test without checking the delete flag.
        /// </summary>
        private string DestroyTriggers_001()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTrigger((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropTrigger_001, Enumerator.GetTrigger((EnumSynch)i)));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// For each EnumSynch table, drops both the stamp index and idxSynch_ID, whether or not
        /// that entry ever had IsCreateID. EnumSynchAux tables get only the idxSynch_ID drop.
        /// </summary>
        private string DestroyIndexs_002()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropIndex_002, Enumerator.GetTable((EnumSynch)i), CONST_NameIndexColumnStamp));

                    sb.AppendLine(String.Format(Properties.Resources.DropIndex_002, Enumerator.GetTable((EnumSynch)i), "idxSynch_ID"));
                }
            }

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynchAux)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropIndex_002, Enumerator.GetTable((EnumSynchAux)i), "idxSynch_ID"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses the DropColumn_003 template with the stamp column name for each EnumSynch table.
        /// </summary>
        private string DestroyColumns_003()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropColumn_003, Enumerator.GetTable((EnumSynch)i), CONST_NameColumnStamp));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits DropIndexsGuidID_004 with "Synch_ID" for every table in both enums, again without
        /// checking IsCreateID.
        /// </summary>
        private string DestroyIndexsGuidID_004()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropIndexsGuidID_004, Enumerator.GetTable((EnumSynch)i), "Synch_ID"));
                }
            }

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynchAux)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropIndexsGuidID_004, Enumerator.GetTable((EnumSynchAux)i), "Synch_ID"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reuses the DropColumn_003 template, this time with "Synch_ID" as the column, for every
        /// table in both enums.
        /// </summary>
        private string DestroyColumnsGuidID_005()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynch)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropColumn_003, Enumerator.GetTable((EnumSynch)i), "Synch_ID"));
                }
            }

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynchAux)).Length; i++)
            {
                if (!string.IsNullOrEmpty(Enumerator.GetTable((EnumSynchAux)i)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DropColumn_003, Enumerator.GetTable((EnumSynchAux)i), "Synch_ID"));
                }
            }

            return sb.ToString();
        }

        #region Persist

        /// <summary>
        /// Saves each record of one package and returns the number that failed. Each record is
        /// converted with ToString, deserialized into the entity type chosen by idRegister, and
        /// handed to its handler with a new DBModel. A failed SaveChanges therefore leaves no
        /// pending changes behind to affect the next record.
        /// </summary>
        public int ChoiceSetRegister(string cnpj, IList objects, int idRegister, string url)
        {
            // Collects the key each handler returns, only for records that saved without an
            // exception. These are the keys posted back to the service after the loop.
            List<string> syncIds = new List<string>();

            int failures = 0;

            foreach (var server in objects)
            {
                string regstatus = string.Empty;

                string pk = string.Empty;

                try
                {
                    // idRegister is the EnumSynch integer from Import's loop. Every EnumSynch
                    // member has a case here, so each index Import passes reaches a handler.
                    switch (idRegister)
                    {
                        case (int)EnumSynch.RemocaoDeRegistros:

                            pk = RemocaoDeRegistros(new DBModel(),
                                                    Resources.DeserializerJson_Content<S023_Movimentacao_Sincronizada>(server.ToString()));

                            break;

                        case (int)EnumSynch.ConfiguracoesPdvAutomacao:

                            pk = ConfiguracoesDoPdvAutomacao(new DBModel(),
                                                             Resources.DeserializerJson_Content<Configurações_do_PDV___Automação>(server.ToString()));

                            break;

                        case (int)EnumSynch.CreditosRecebidos:

                            pk = CreditosRecebidos(new DBModel(),
                                                   Resources.DeserializerJson_Content<Créditos_Recebidos>(server.ToString()));
                            break;

                        case (int)EnumSynch.CreditosRecebidosCC:

                            pk = CreditosRecebidosContaCorrente(new DBModel(),
                                                                 Resources.DeserializerJson_Content<CreditosRecebidos_CC>(server.ToString()));

                            break;

                        case (int)EnumSynch.Creditos:

                            pk = Creditos(new DBModel(),
                                          Resources.DeserializerJson_Content<Créditos>(server.ToString()));

                            break;

                        case (int)EnumSynch.PlanoDeContas:

                            pk = PlanoDeContas(new DBModel(),
                                               Resources.DeserializerJson_Content<Plano_de_Contas>(server.ToString()));

                            break;

                        case (int)EnumSynch.Feriados:

                            pk = Feriados(new DBModel(),
                                          Resources.DeserializerJson_Content<Feriados>(server.ToString()));

                            break;

                        case (int)EnumSynch.ModeloNfe:

                            pk = ModeloNfe(new DBModel(),
                                           Resources.DeserializerJson_Content<Modelo___Notas_Fiscais>(server.ToString()));

                            break;

                        case (int)EnumSynch.GrupoTicket:

                            pk = GrupoTicketCar(new DBModel(),
                                                Resources.DeserializerJson_Content<Grupos___Ticket_Car_Smart>(server.ToString()));

                            break;

                        case (int)EnumSynch.Fornecedores:

                            pk = Fornecedores(new DBModel(),
                                              Resources.DeserializerJson_Content<Fornecedores>(server.ToString()));

                            break;

                        case (int)EnumSynch.ContaCorrente:

                            pk = ContaCorrente(new DBModel(),
                                               Resources.DeserializerJson_Content<Contas_Correntes>(server.ToString()));
                            break;

                        case (int)EnumSynch.CartoesCreditoDebito:

                            pk = CartoesCreditoDebito(new DBModel(),
                                                      Resources.DeserializerJson_Content<Cartões_de_Crédito>(server.ToString()));

                            break;

                        case (int)EnumSynch.Terceiros:

                            pk = Terceiros(new DBModel(),
                                           Resources.DeserializerJson_Content<Terceiros>(server.ToString()));

                            break;

                        case (int)EnumSynch.Produto:

                            pk = Produto(new DBModel(),
                                         Resources.DeserializerJson_Content<Produtos>(server.ToString()));

                            break;

                        case (int)EnumSynch.Funcionario:

                            pk = Funcionarios(new DBModel(),
                                              Resources.DeserializerJson_Content<Funcionários>(server.ToString()));

                            break;

                        case (int)EnumSynch.CartõesIdentifid:

                            pk = CartaoIdentifid(new DBModel(),
                                                 Resources.DeserializerJson_Content<C004_CartoesIdentFID>(server.ToString()));

                            break;

                        case (int)EnumSynch.Tanques:

                            pk = Tanques(new DBModel(),
                                         Resources.DeserializerJson_Content<Tanques>(server.ToString()));

                            break;

                        case (int)EnumSynch.Bombas:

                            pk = Bombas(new DBModel(),
                                        Resources.DeserializerJson_Content<Bombas>(server.ToString()));

                            break;

                        case (int)EnumSynch.Cliente:

                            pk = Cliente(new DBModel(),
                                         Resources.DeserializerJson_Content<Clientes>(server.ToString()));

                            break;

                        case (int)EnumSynch.Brindes:

                            pk = Brindes(new DBModel(),
                                         Resources.DeserializerJson_Content<C007_Brindes>(server.ToString()));

                            break;

                        case (int)EnumSynch.Turnos:

                            pk = Turnos(new DBModel(),
                                        Resources.DeserializerJson_Content<Turnos>(server.ToString()));

                            break;

                        case (int)EnumSynch.Factory:

                            pk = Factory(new DBModel(),
                                         Resources.DeserializerJson_Content<Factory>(server.ToString()));

                            break;
                    }

                    // Reached only when the handler returned normally. Any exception skips this
                    // line, so failed records are never acknowledged.
                    syncIds.Add(pk);

                    regstatus = "1Importado registro com Sucesso!";
                }
                catch (DbEntityValidationException ex)
                {
                    // Validation errors use FullTextException, so the stored message includes more
                    // than ex.Message. The other handlers keep only the message.
                    regstatus = "0BancoDadosValidação() " + ex.FullTextException();
                }
                catch (DbUpdateConcurrencyException ex)
                {
                    regstatus = "0BancoDadosConcorrencia() " + ex.Message;
                }
                catch (Exception ex)
                {
                    regstatus = "0ExceçãoGeral() " + ex.Message;
                }

                finally
                {
                    // Counts a failure from the same leading "0" flag that is stored as the
                    // Exclamation image below.
                    if (regstatus.Substring(0, 1) == "0")
                    {
                        failures++;
                    }

                    // Adds the entry number, table and key to the message. For a Produtos failure
                    // this gives "... (ID: 13 - Tabela: Produtos - PK: )", with an empty key
                    // because the handler threw before returning one.
                    regstatus = regstatus + string.Format(" (ID: {0} - Tabela: {1} - PK: {2})", idRegister, Enumerator.GetTable((EnumSynch)idRegister), pk);

                    // Every record, successful or not, gets one timestamped Import entry in the
                    // shared list. This list is what Import later writes to the log file.
                    Base.ResumeSynch.Add(new objResumeSynch
                    {
                        Date = DateTime.Now,
                        Description = regstatus.Substring(1, regstatus.Count() - 1),
                        Table = Enumerator.GetTable((EnumSynch)idRegister),
                        TypeService = Resources.EnumTypeService.Import,
                        TypeInformation = regstatus.Substring(0, 1) == "0" ? Resources.EnumTypeImage.Exclamation : Resources.EnumTypeImage.Check
                    });
                }
            }

            // The acknowledgement is skipped when nothing succeeded, so the service keeps those
            // records for a later pass.
            if (syncIds.Count > 0)
            {
                string wsMethod = Enumerator.GetWS((EnumSynch)idRegister);

                // Unlike the fetch in Import, the connection name here is built from the CNPJ
                // after RemoveIlegalChars.
                ResultServiceInfo returnWs = new ResultServiceInfo()
                {
                    ConnectionStringName = "DBModel" + cnpj.RemoveIlegalChars(),
                    Result = syncIds.ToList()
                };

                // Posts the saved keys to the same service method that the package was fetched
                // from, using the URL passed in by Import.
                RestHelper.PostResponse<CredentialsServiceInfo>(url, wsMethod, returnWs);
            }

            return failures;
        }

        /// <summary>
        /// Upserts a pump by Código. A new pump goes through AddOrUpdate after SetIdentity with the
        /// incoming ID. An existing pump is updated field by field on the tracked entity, including
        /// its ID. ReseedIdentity in the finally block runs on both paths and when a step throws.
        /// </summary>
        private string Bombas(DBModel model, Bombas result)
        {
            try
            {
                // The stamp is set on the incoming object. In the update branch only the listed
                // fields are copied onto the tracked row.
                result.SynchExport_Stamp = DateTime.Now;

                var query = model.Bombas.
                                    FirstOrDefault(a => a.Código == result.Código);

                // Only the insert path calls SetIdentity. Updates change columns on the row
                // already loaded by the query above.
                if (query == null)
                {
                    Resources.SetIdentity(model, "Bombas", result.ID);

                    model.Bombas.AddOrUpdate(a => a.Código, result);
                }
                else
                {
                    query.Código = result.Código;
                    query.Tanque = result.Tanque;
                    query.Valor = result.Valor;
                    query.Tanque_LMC = result.Tanque_LMC;
                    query.Código_Automação = result.Código_Automação;
                    query.Aferição = result.Aferição;
                    query.Status = result.Status;
                    query.Grupo_Ticket_Card_Smart = result.Grupo_Ticket_Card_Smart;
                    query.BicoFisico = result.BicoFisico;
                    query.Desativado = result.Desativado;
                    query.IsAbastecendo = result.IsAbastecendo;
                    query.IsBombaMecanica = result.IsBombaMecanica;
                    query.IsBloqueado = result.IsBloqueado;
                    query.IDBomba = result.IDBomba;
                    query.Fabricante = result.Fabricante;
                    query.Modelo = result.Modelo;
                    query.TipoDeMedicao = result.TipoDeMedicao;
                    query.Serie = result.Serie;
                    query.IsControlaEncerrante = result.IsControlaEncerrante;
                    query.ID = result.ID;
                    query.IsBloquearAutomacao = result.IsBloquearAutomacao;
                }

                model.SaveChanges();

                return result.Código;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Bombas");
            }
        }

        private string Brindes(DBModel model, C007_Brindes result)
        {
            // Replaces the three child sets of the gift wholesale. The raw DELETE statements run
            // at once, before SaveChanges, and the incoming children are then all marked Added.
            model.Database.ExecuteSqlCommand("DELETE FROM [C008_Brindes_ProdutosAssociados] WHERE C007_ID = @p0", result.C007_ID);

            model.Database.ExecuteSqlCommand("DELETE FROM [R007_C007_Clientes] WHERE C007_ID = @p0", result.C007_ID);

            model.Database.ExecuteSqlCommand("DELETE FROM [R008_C007_FP] WHERE C007_ID = @p0", result.C007_ID);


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


            // The gift itself is upserted by C007_ID after its children are attached, so one
            // SaveChanges writes parent and children together.
            model.C007_Brindes.AddOrUpdate(a => a.C007_ID, result);

            model.SaveChanges();

            return result.C007_ID.ToString();
        }

        /// <summary>
        /// Replaces the TEF links of a card and upserts the card by Código. SetIdentity is called
        /// with Código, and ReseedIdentity runs in the finally block even when the save fails.
        /// </summary>
        private string CartoesCreditoDebito(DBModel model, Cartões_de_Crédito result)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DELETE FROM [R011_Cartao_TEF] WHERE ID_Cartao = @p0", result.Código);

                foreach (var item in result.R011_Cartao_TEF)
                {
                    model.Entry(item).State = System.Data.Entity.EntityState.Added;
                }

                Resources.SetIdentity(model, "Cartões de Crédito", result.Código);

                model.Cartões_de_Crédito.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código.ToString();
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
        /// Plain upsert keyed on C004_ID with no child handling. The returned key is the string
        /// C004_ID itself.
        /// </summary>
        private string CartaoIdentifid(DBModel model, C004_CartoesIdentFID result)
        {
            model.C004_CartoesIdentFID.AddOrUpdate(a => a.C004_ID, result);

            model.SaveChanges();

            return result.C004_ID;
        }

        /// <summary>
        /// Rewrites a client and its five dependent sets keyed by the client code. The trigger
        /// disabled here is re-enabled in the finally block, so a failure part-way does not leave
        /// it off.
        /// </summary>
        private string Cliente(DBModel model, Clientes result)
        {
            try
            {
                // The trigger is on Produtos even though this handler writes client data.
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Produtos_Update_ID ON Produtos");

                model.Database.ExecuteSqlCommand("DELETE FROM [Dependentes] WHERE Cliente = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM [C013_CartoesFidelidade] WHERE C013_IDCliente = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM [Clientes - Valores Personalizados] WHERE Cliente = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM [C001_Clientes_DiasDeFaturamento] WHERE IDCliente = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM [C011_Clientes_AutorizadosDownloadXML] WHERE Cliente_Id = @p0", result.Código);


                // For each dependent set, a non-empty collection has all its items marked Added,
                // because the old rows were just deleted. An empty collection is set to null
                // instead of being left empty.
                if (result.Clientes___Valores_Personalizados.Count > 0)
                {
                    foreach (var item in result.Clientes___Valores_Personalizados)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                }
                else
                {
                    result.Clientes___Valores_Personalizados = null;
                }

                if (result.C013_CartoesFidelidade.Count > 0)
                {
                    foreach (var item in result.C013_CartoesFidelidade)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                }
                else
                {
                    result.C013_CartoesFidelidade = null;
                }

                if (result.Dependentes.Count > 0)
                {
                    foreach (var item in result.Dependentes)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                }
                else
                {
                    result.Dependentes = null;
                }

                if (result.C001_Clientes_DiasDeFaturamento.Count > 0)
                {
                    foreach (var item in result.C001_Clientes_DiasDeFaturamento)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                }
                else
                {
                    result.C001_Clientes_DiasDeFaturamento = null;
                }

                if (result.C011_Clientes_AutorizadosDownloadXML.Count > 0)
                {
                    foreach (var item in result.C011_Clientes_AutorizadosDownloadXML)
                    {
                        model.Entry(item).State = EntityState.Added;
                    }
                }
                else
                {
                    result.C011_Clientes_AutorizadosDownloadXML = null;
                }

                // Stamps the incoming client just before the upsert by Código.
                result.SynchExport_Stamp = DateTime.Now;

                model.Clientes.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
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
        /// Calls AddOrUpdate without a key selector, so EF matches on the entity's primary key.
        /// SetIdentity and ReseedIdentity are called with Codigo around the save.
        /// </summary>
        private string ConfiguracoesDoPdvAutomacao(DBModel model, Configurações_do_PDV___Automação result)
        {
            try
            {
                Resources.SetIdentity(model, "Configurações do PDV - Automação", result.Codigo);

                model.Configurações_do_PDV___Automação.AddOrUpdate(result);

                model.SaveChanges();

                return result.Codigo.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Configurações do PDV - Automação");
            }
        }

        /// <summary>
        /// Upserts a current account by Código. If its bank already exists, the stored bank is
        /// attached as Unchanged so SaveChanges does not insert it again. Otherwise the incoming
        /// bank is upserted by its own Código.
        /// </summary>
        private string ContaCorrente(DBModel model, Contas_Correntes result)
        {
            var banco = model.Bancos.FirstOrDefault(a => a.Código == result.Bancos.Código);

            if(banco == null)
            {
                model.Bancos.AddOrUpdate(a => a.Código, result.Bancos);
            }

            // Written as a second check, not an else. By this point banco is non-null only when
            // the first branch was skipped.
            if(banco != null)
            {
                result.Bancos = banco;
                model.Entry(result.Bancos).State = EntityState.Unchanged;
            }

            model.Contas_Correntes.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código;
        }

        /// <summary>
        /// Makes sure the management code exists, then upserts the credit by Synch_ID and returns
        /// that Synch_ID as the key to acknowledge.
        /// </summary>
        private string CreditosRecebidos(DBModel model, Créditos_Recebidos result)
        {
            try
            {
                var gestao = model.Códigos_da_Gestão.FirstOrDefault(a => a.Código == result.IDGestao);

                if (gestao == null)
                {
                    // A missing management code is created only when IDGestao has a value. It is
                    // saved on its own, so it exists before the credit that refers to it is saved.
                    if (result.IDGestao != null)
                    {
                        Resources.SetIdentity(model, "Códigos da Gestão", result.IDGestao.Value);

                        model.Códigos_da_Gestão.AddOrUpdate(a => a.Código, result.Códigos_da_Gestão);

                        model.SaveChanges();

                        // On this path ReseedIdentity for "Códigos da Gestão" runs here and again
                        // in the finally block.
                        Resources.ReseedIdentity(model, "Códigos da Gestão");
                    }
                }

                // Reusing the stored management code as Unchanged keeps the credit's navigation
                // from inserting a duplicate row.
                if(gestao != null)
                {
                    result.Códigos_da_Gestão = gestao;
                    model.Entry(result.Códigos_da_Gestão).State = EntityState.Unchanged;
                }

                result.SynchExport_Stamp = DateTime.Now;

                model.Créditos_Recebidos.AddOrUpdate(a => a.Synch_ID, result);

                model.SaveChanges();

                return result.Synch_ID.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Códigos da Gestão");
            }
        }

        /// <summary>
        /// Like CreditosRecebidos, but it first resolves the identity record by CPF_CNPJ. A new
        /// identity record is saved on its own before the management code and the credit are
        /// written.
        /// </summary>
        private string CreditosRecebidosContaCorrente(DBModel model, CreditosRecebidos_CC result)
        {
            try
            {
                var gestao = model.Códigos_da_Gestão.FirstOrDefault(a => a.Código == result.IDCodigoGestao);

                var id = model.CreditosRecebidos_ID.FirstOrDefault(a => a.CPF_CNPJ == result.CreditosRecebidos_ID.CPF_CNPJ);

                // The identity record is matched by CPF_CNPJ, not by its key. An unknown CPF_CNPJ
                // is added and saved right away.
                if(id == null)
                {
                    model.CreditosRecebidos_ID.Add(result.CreditosRecebidos_ID);

                    model.SaveChanges();
                }

                if (gestao == null)
                {
                    if (result.IDCodigoGestao != null)
                    {
                        Resources.SetIdentity(model, "Códigos da Gestão", result.IDCodigoGestao.Value);

                        model.Códigos_da_Gestão.AddOrUpdate(a => a.Código, result.Códigos_da_Gestão);

                        model.SaveChanges();

                        Resources.ReseedIdentity(model, "Códigos da Gestão");
                    }
                }

                // The stored identity record replaces the incoming one and is marked Unchanged, so
                // the upsert below does not add it again.
                if (id != null)
                {
                    result.CreditosRecebidos_ID = id;
                    model.Entry(result.CreditosRecebidos_ID).State = EntityState.Unchanged;
                }

                if (gestao != null)
                {
                    result.Códigos_da_Gestão = gestao;
                    model.Entry(result.Códigos_da_Gestão).State = EntityState.Unchanged;
                }

                result.SynchExport_Stamp = DateTime.Now;

                model.CreditosRecebidos_CC.AddOrUpdate(a => a.Synch_ID, result);

                model.SaveChanges();

                return result.Synch_ID.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Códigos da Gestão");
            }
        }

        /// <summary>
        /// Stamps and upserts a credit balance by Synch_ID with no related rows, and returns the
        /// Synch_ID as the key.
        /// </summary>
        private string Creditos(DBModel model, Créditos result)
        {
            result.SynchExport_Stamp = DateTime.Now;

            model.Créditos.AddOrUpdate(a => a.Synch_ID, result);

            model.SaveChanges();

            return result.Synch_ID.ToString();
        }

        /// <summary>
        /// Plain upsert by Código. The key returned is Código.
        /// </summary>
        private string Factory(DBModel model, Factory result)
        {
            model.Factory.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código;
        }

        /// <summary>
        /// Plain upsert by Código. Código is converted to string for the acknowledgement list.
        /// </summary>
        private string Feriados(DBModel model, Feriados result)
        {
            model.Feriados.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código.ToString();
        }

        /// <summary>
        /// SetIdentity is given the incoming ID, but the upsert matches on Código. The
        /// ReseedIdentity call in the finally block runs on every outcome.
        /// </summary>
        private string Fornecedores(DBModel model, Fornecedores result)
        {
            try
            {
                Resources.SetIdentity(model, "Fornecedores", result.ID);

                model.Fornecedores.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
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
        /// Makes sure the employee's position exists before the employee is upserted by Código.
        /// </summary>
        private string Funcionarios(DBModel model, Funcionários result)
        {
            try
            {
                var cargo = model.Cargos.FirstOrDefault(a => a.Código == result.Cargos.Código);

                // A missing position is created using result.Cargo.Value for SetIdentity and saved
                // on its own before the employee. The position is reseeded here and again in the
                // finally block.
                if (cargo == null)
                {
                    Resources.SetIdentity(model, "Cargos", result.Cargo.Value);

                    model.Cargos.AddOrUpdate(a => a.Código, result.Cargos);

                    model.SaveChanges();

                    Resources.ReseedIdentity(model, "Cargos");
                }

                // An existing position is attached as Unchanged so the employee's navigation does
                // not re-insert it.
                if(cargo != null)
                {
                    result.Cargos = cargo;
                    model.Entry(result.Cargos).State = EntityState.Unchanged;
                }

                model.Funcionários.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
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

        private string GrupoTicketCar(DBModel model, Grupos___Ticket_Car_Smart result)
        {
            // References to this group are cleared in Produtos and Bombas before the group is
            // rewritten. Links to other groups are left untouched.
            model.Database.ExecuteSqlCommand("UPDATE Produtos SET Grupo_Ticket_Card_Smart = NULL WHERE Grupo_Ticket_Card_Smart = @p0", result.Código);

            model.Database.ExecuteSqlCommand("UPDATE Bombas SET Grupo_Ticket_Card_Smart = NULL WHERE Grupo_Ticket_Card_Smart = @p0", result.Código);

            model.Database.ExecuteSqlCommand("DELETE FROM [SubGrupos - Ticket Car Smart] WHERE Grupo = @p0", result.Código);

            foreach (var item in result.SubGrupos___Ticket_Car_Smart)
            {
                // Each incoming sub-group is pointed at this group's code before it is added, so
                // sub-groups are always saved under the group being written.
                item.Grupo = result.Código;
                model.Entry(item).State = EntityState.Added;
            }

            model.Grupos___Ticket_Car_Smart.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código;
        }

        /// <summary>
        /// SetIdentity uses the incoming ID while the upsert matches on Código, the same pattern as
        /// Fornecedores.
        /// </summary>
        private string ModeloNfe(DBModel model, Modelo___Notas_Fiscais result)
        {
            try
            {
                Resources.SetIdentity(model, "Modelo - Notas Fiscais", result.ID);

                model.Modelo___Notas_Fiscais.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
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
        /// Plain upsert by Código with no identity handling.
        /// </summary>
        private string PlanoDeContas(DBModel model, Plano_de_Contas result)
        {
            model.Plano_de_Contas.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código;
        }

        /// <summary>
        /// Writes a product together with its lookups and child sets. The unit, group and subgroup
        /// are resolved first, and any missing one is created and saved on its own. The three child
        /// tables are then cleared and refilled, and the product is upserted by Código. The finally
        /// block reseeds Grupos, SubGrupos and Produtos and re-enables the trigger on every
        /// outcome.
        /// </summary>
        private string Produto(DBModel model, Produtos result)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Produtos_Update_ID ON Produtos");

                // The unit of measure is matched by its C003_Unidade text, not by its ID. Groups
                // and subgroups are matched by Código.
                var unidade = model.C003_UnidadesDeMedida.FirstOrDefault(a => a.C003_Unidade == result.C003_UnidadesDeMedida.C003_Unidade);

                var grupos = model.Grupos.FirstOrDefault(a => a.Código == result.Grupos.Código);

                var subgrupos = model.SubGrupos.FirstOrDefault(a => a.Código == result.SubGrupos.Código);

                // A null CEST is stored as an empty string before saving.
                if (result.CEST == null)
                {
                    result.CEST = string.Empty;
                }

                if(unidade == null)
                {
                    // Resets the incoming unit's C003_ID to 0 before the upsert by C003_Unidade,
                    // so the incoming ID is not used for the new unit.
                    result.C003_UnidadesDeMedida.C003_ID = 0;

                    model.C003_UnidadesDeMedida.AddOrUpdate(a => a.C003_Unidade, result.C003_UnidadesDeMedida);

                    model.SaveChanges();
                }

                if(grupos == null)
                {
                    // A new group takes its identity from result.Grupo.Value and a new subgroup
                    // from result.SubGrupo.Value. Each is saved and reseeded before the product is
                    // written.
                    Resources.SetIdentity(model, "Grupos", result.Grupo.Value);

                    model.Grupos.AddOrUpdate(a => a.Código, result.Grupos);

                    model.SaveChanges();

                    Resources.ReseedIdentity(model, "Grupos");
                }

                if(subgrupos == null)
                {
                    Resources.SetIdentity(model, "SubGrupos", result.SubGrupo.Value);

                    model.SubGrupos.AddOrUpdate(a => a.Código, result.SubGrupos);

                    model.SaveChanges();

                    Resources.ReseedIdentity(model, "SubGrupos");
                }

                // The lookup rows that already existed are put back as Unchanged, so only new
                // lookups are inserted with the product.
                if(unidade != null)
                {
                    result.C003_UnidadesDeMedida = unidade;
                    model.Entry(result.C003_UnidadesDeMedida).State = EntityState.Unchanged;
                }

                if(grupos != null)
                {
                    result.Grupos = grupos;
                    model.Entry(result.Grupos).State = EntityState.Unchanged;
                }

                if (subgrupos != null)
                {
                    result.SubGrupos = subgrupos;
                    model.Entry(result.SubGrupos).State = EntityState.Unchanged;
                }

                // The three child sets are deleted by product code through raw SQL, which runs at
                // once. The incoming items are then marked Added.
                model.Database.ExecuteSqlCommand("DELETE FROM R001_ProdutosComercializados_CFOP WHERE IDProduto = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM C010_Produtos_TabelaDePara_UnidadesDeMedida WHERE IDProduto = @p0", result.Código);

                model.Database.ExecuteSqlCommand("DELETE FROM ProdutosCompostos WHERE IDProduto = @p0", result.Código);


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


                result.SynchExport_Stamp = DateTime.Now;

                // Produtos identity is set from the incoming ID right before the upsert by Código,
                // and reseeded in the finally block.
                Resources.SetIdentity(model, "Produtos", result.ID);

                model.Produtos.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
            }
            catch (DbEntityValidationException ex1)
            {
                // Both handlers rethrow only the message. In ChoiceSetRegister this ends up in the
                // general catch, not the validation catch, so a product validation error is
                // reported without FullTextException.
                throw new Exception(ex1.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Grupos");

                Resources.ReseedIdentity(model, "SubGrupos");

                Resources.ReseedIdentity(model, "Produtos");

                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Produtos_Update_ID ON Produtos");
            }
        }

        /// <summary>
        /// Upserts a tank by Código. The named trigger on Tanques is off while the row is written
        /// and turned back on in the finally block, after the reseed.
        /// </summary>
        private string Tanques(DBModel model, Tanques result)
        {
            try
            {
                model.Database.ExecuteSqlCommand("DISABLE TRIGGER __Tanques_Update_ProdutoLink ON Tanques");

                Resources.SetIdentity(model, "Tanques", result.ID);

                result.SynchExport_Stamp = DateTime.Now;

                model.Tanques.AddOrUpdate(a => a.Código, result);

                model.SaveChanges();

                return result.Código;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Resources.ReseedIdentity(model, "Tanques");

                model.Database.ExecuteSqlCommand("ENABLE TRIGGER __Tanques_Update_ProdutoLink ON Tanques");
            }
        }

        /// <summary>
        /// Replaces the stock rows of a third party, then upserts it by Código. The DELETE runs
        /// before SaveChanges, and every incoming stock row is marked Added.
        /// </summary>
        private string Terceiros(DBModel model, Terceiros result)
        {
            model.Database.ExecuteSqlCommand("DELETE FROM [Terceiros - Estoque] WHERE Terceiro = @p0", result.Código);

            foreach (var item in result.Terceiros___Estoque)
            {
                model.Entry(item).State = EntityState.Added;
            }

            model.Terceiros.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            return result.Código;
        }

        private string Turnos(DBModel model, Turnos result)
        {
            // The shift-employee links are rewritten with raw SQL after SaveChanges, so the
            // Turnos row exists before the links are inserted.
            model.Turnos.AddOrUpdate(a => a.Código, result);

            model.SaveChanges();

            // R013 rows are keyed by IDCaixa, which receives the shift Código. All links for the
            // shift are deleted, then one row is inserted per employee in the incoming list.
            model.Database.ExecuteSqlCommand("DELETE FROM R013_ControleTurnoPorFuncionario WHERE IDCaixa = @p0", result.Código);

            foreach (var funcionario in result.Funcionários)
            {
                model.Database.ExecuteSqlCommand("INSERT INTO R013_ControleTurnoPorFuncionario (IDFuncionario,IDCaixa) VALUES (@p0, @p1)", funcionario.Código, result.Código);
            }

            return result.Código;
        }
        
        private string RemocaoDeRegistros(DBModel model, S023_Movimentacao_Sincronizada result)
        {
            int s023_id = result.S023_Id; //Variavel criada para se caso houver falha no delete do registro.


            // Deletes one row from the table and key column named in the removal record. The names
            // are bracket-quoted by QuoteIdentifier, and the key value is passed as parameter @p0.
            model.Database.ExecuteSqlCommand(string.Format("DELETE FROM {0} WHERE {1} = @p0", QuoteIdentifier(result.S023_Registro), QuoteIdentifier(result.S023_ColumnPk)), result.S023_ValuePk);

            //Mesmo valor que foi recebido do web service para informar o status da remoção.
            return s023_id.ToString();
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it. For example
        /// "Contas Correntes" becomes "[Contas Correntes]" and "a]b" becomes "[a]]b]", so the name
        /// cannot end the identifier early.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        #endregion

        #endregion

        #region Enuns

        /// <summary>
        /// Each member's integer value is its position in Import's loop and the idRegister passed
        /// to ChoiceSetRegister. A new member must keep the values contiguous from 0 and needs its
        /// own case there. Its SynchAtt values (table, key column, trigger, service method) feed
        /// the script builders through Enumerator.
        /// </summary>
        private enum EnumSynch
        {
            /// <summary>
            /// Declared first with value 0, so removals are fetched and applied before any table is
            /// imported in a pass. It has no trigger, so Triggers and DestroyTriggers_001 skip it.
            /// </summary>
            [SynchAtt(Display = "Remoção de registros",
                      Table = "S023_Movimentacao_Sincronizada",
                      ColPk = "S023_Id",
                      WS = "ClearRegsSrv")]
            RemocaoDeRegistros = 0,

            [SynchAtt(Display = "Configurações do PDV - Automação",
                      Table = "Configurações do PDV - Automação",
                      ColPk = "Codigo",
                      WS = "ConfiguracaoPdvAutomacao")]
            ConfiguracoesPdvAutomacao,

            /// <summary>
            /// The three credit entries are the only EnumSynch members with IsCreateID. They also
            /// appear in EnumSynchAux, so their Synch_ID statements are generated twice.
            /// </summary>
            [SynchAtt(Display = "Creditos Recebidos",
                      Table = "Créditos Recebidos",
                      ColPk = "Synch_ID",
                      Trigger = "_CreditosRecebidos_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "CreditosRecebidosSrv",
                      IsCreateID = true)]
            CreditosRecebidos,

            [SynchAtt(Display = "Creditos Recebidos - CC",
                      Table = "CreditosRecebidos_CC",
                      ColPk = "Synch_ID",
                      Trigger = "_CreditosRecebidosCC_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "CreditosRecebidosContaCorrenteSrv",
                      IsCreateID = true)]
            CreditosRecebidosCC,

            [SynchAtt(Display = "Creditos - Saldos",
                      Table = "Créditos",
                      ColPk = "Synch_ID",
                      Trigger = "_Creditos_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "CreditosSrv",
                      IsCreateID = true)]
            Creditos,

            [SynchAtt(Display = "Plano de Contas",
                      Table = "Plano de Contas",
                      ColPk = "Código",
                      Trigger = "_PlanoDeContas_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "PlanoDeContas")]
            PlanoDeContas,

            [SynchAtt(Display = "Feriados",
                      Table = "Feriados",
                      ColPk = "Código",
                      Trigger = "_Feriados_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Feriados")]
            Feriados,

            [SynchAtt(Display = "Modelo NF-e",
                      Table = "Modelo - Notas Fiscais",
                      ColPk = "Código",
                      Trigger = "_ModeloNF_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "ModeloDeNotaFiscal")]
            ModeloNfe,

            [SynchAtt(Display = "Grupo Ticket Car",
                      Table = "Grupos - Ticket Car Smart",
                      ColPk = "Código",
                      Trigger = "_GrupoTCS_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "GrupoTicketCarSmart")]
            GrupoTicket,

            [SynchAtt(Display = "Fornecedores",
                      Table = "Fornecedores",
                      ColPk = "Código",
                      Trigger = "_Fornecedores_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Fornecedor")]
            Fornecedores,

            [SynchAtt(Display = "Conta Corrente",
                      Table = "Contas Correntes",
                      ColPk = "Código",
                      Trigger = "_ContaCorrentes_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "ContaCorrente")]
            ContaCorrente,

            [SynchAtt(Display = "Cartões Crédito/Débito",
                      Table = "Cartões de Crédito",
                      ColPk = "Código",
                      Trigger = "_CartoesCredito_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "CartaoCredito")]
            CartoesCreditoDebito,

            [SynchAtt(Display = "Terceiros",
                      Table = "Terceiros",
                      ColPk = "Código",
                      Trigger = "_Terceiros_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Terceiros")]
            Terceiros,

            [SynchAtt(Display = "Produto",
                      Table = "Produtos",
                      ColPk = "Código",
                      Trigger = "_Produtos_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Produtos")]
            Produto,

            [SynchAtt(Display = "Funcionário",
                      Table = "Funcionários",
                      ColPk = "Código",
                      Trigger = "_Funcionarios_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Funcionarios")]
            Funcionario,

            [SynchAtt(Display = "Cartão Identifid",
                      Table = "C004_CartoesIdentFID",
                      ColPk = "C004_ID",
                      Trigger = "_CartaoIdentifid_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "CartoesIdentifid")]
            CartõesIdentifid,

            /// <summary>
            /// The trigger name is empty, so no trigger is created or dropped for Tanques. Stamp
            /// columns and indexes are still generated because a table name is set.
            /// </summary>
            [SynchAtt(Display = "Tanques",
                      Table = "Tanques",
                      ColPk = "Código",
                      Trigger = "",
                      IsAddTgDel = true,
                      WS = "Tanques")]
            Tanques,

            [SynchAtt(Display = "Bombas",
                      Table = "Bombas",
                      ColPk = "Código",
                      Trigger = "_Bombas_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Bombas")]
            Bombas,

            [SynchAtt(Display = "Cliente",
                      Table = "Clientes",
                      ColPk = "Código",
                      Trigger = "_Clientes_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Cliente")]
            Cliente,

            [SynchAtt(Display = "Brindes",
                      Table = "C007_Brindes",
                      ColPk = "C007_ID",
                      Trigger = "_Brindes_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Brindes")]
            Brindes,

            [SynchAtt(Display = "Turnos",
                      Table = "Turnos",
                      ColPk = "Código",
                      Trigger = "_Turnos_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Turnos")]
            Turnos,

            [SynchAtt(Display = "Factory",
                      Table = "Factory",
                      ColPk = "Código",
                      Trigger = "_Factory_SSBeltaDexRep",
                      IsAddTgDel = true,
                      WS = "Factory")]
            Factory,
        }

        /// <summary>
        /// Lists tables that get only the Synch_ID column and index. None of them has a trigger,
        /// stamp column or service method, and the import loop never walks this enum. It is read
        /// only by the Synch_ID script builders.
        /// </summary>
        private enum EnumSynchAux
        {
            [SynchAtt(Display = "Creditos Recebidos",
                      Table = "Créditos Recebidos",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            CreditosRecebidos,

            [SynchAtt(Display = "Creditos Recebidos - CC",
                      Table = "CreditosRecebidos_CC",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            CreditosRecebidosContaCorrente,

            [SynchAtt(Display = "Creditos - Saldos",
                      Table = "Créditos",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            Creditos,

            /// <summary>
            /// Like all members of this enum, it has IsCreateID set with Synch_ID as its key
            /// column, so AddSynchID and AddIndexColumns include it.
            /// </summary>
            [SynchAtt(Display = "Impressora Fiscal",
                      Table = "Impressoras Fiscais",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            ImpressoraFiscal,

            [SynchAtt(Display = "Movimentação de Caixas",
                      Table = "Movimentações",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoCaixa,

            [SynchAtt(Display = "Movimentação de Abastecimentos",
                      Table = "Movimentações em Vendas - Automação",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoEmVendasAutomacao,

            [SynchAtt(Display = "Sangria/Reforço",
                      Table = "L001_SangriaSuprimento_MovimentacoesDeCaixa",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            SangriaReforco,

            [SynchAtt(Display = "Movimentação de Vendas",
                      Table = "Movimentações em Vendas",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoEmVendas,

            [SynchAtt(Display = "Contas a Receber",
                      Table = "Contas a Receber",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            ContasReceber,

            [SynchAtt(Display = "Cupom Fiscal Cancelamentos",
                      Table = "Movimentacoes_CancelamentosNaECF",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoCancelamentosEcf,

            [SynchAtt(Display = "Despesas",
                      Table = "Despesas",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            Despesas,

            [SynchAtt(Display = "Controle Bancário",
                      Table = "Controle Bancário",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            ControleBancario,

            [SynchAtt(Display = "Mapa Resumo",
                      Table = "Mapa Resumo",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MapaResumo,

            [SynchAtt(Display = "Meios de Pagamento",
                      Table = "T001_MeiosDePagtoUtilizadosNaECF",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MeiosDePagamento,

            [SynchAtt(Display = "Documentos Emitidos",
                      Table = "T005_DocumentosEmitidosNoECF",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            DocumentosEmitidosNaEcf,

            [SynchAtt(Display = "Movimentação de Cartões",
                      Table = "Movimentações em Cartões de Crédito",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoCartoes,

            [SynchAtt(Display = "Movimentação de Cheques",
                      Table = "Movimentações em Cheques",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            MovimentacaoCheques,

            [SynchAtt(Display = "Saldo de Produto",
                      Table = "Saldo em Estoque - Produtos",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            SaldoProduto,

            [SynchAtt(Display = "Saldo de Combustivel",
                      Table = "Saldo em Estoque - Combustíveis",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            SaldoCombustivel,

            [SynchAtt(Display = "Terceiros",
                      Table = "Terceiros - Abastecimentos",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            Terceiros,

            [SynchAtt(Display = "Notas Fiscais Eletronicas",
                      Table = "NotasFiscais_Movimentos",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            NotasFiscais,

            [SynchAtt(Display = "Descontinuidade de Encerrante",
                      Table = "L004_IntervencoesTecnicasEmBombas",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            DescontinuidadeEnc,

            [SynchAtt(Display = "Lacres Utilizado na Bomba",
                      Table = "L005_LacresUtilizadosEmBombas",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            LacresUtilizado,

            [SynchAtt(Display = "Lacres Removidos da Bomba",
                      Table = "L014_LacresRemovidosEmBombas",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            LacresRemovidos,

            [SynchAtt(Display = "Imagem Meio de Pgto",
                      Table = "T011_ImagemDosMeiosDePagtoUtilizados",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            ImagemMeiosPagamentos,

            [SynchAtt(Display = "Imagem Meio de Troco",
                      Table = "T012_ImagemDosMeiosDeTrocoUtilizados",
                      ColPk = "Synch_ID",
                      IsCreateID = true)]
            ImagemMeiosTrocos,
        }

        #endregion

    }
}
