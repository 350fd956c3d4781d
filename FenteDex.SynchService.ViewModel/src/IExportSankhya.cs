/*
 * Exports rows that have no export stamp from the local SQL Server database into fixed-width text
 * files and XML files, then stamps those rows so later runs skip them. DataBase turns the
 * attributes on EnumSynch into SQL scripts that add, clear or drop the stamp column, the Synch_ID
 * column, their indexes and their triggers. Export walks each active ECF and each EnumSynch member
 * that has a WS template. For each, ChoiceGetRegister writes the records into a temp folder and
 * returns the exported keys; Export moves the output to the configured folder, writes the keys to
 * CSV files, and ReadingFileStamp stamps them. CountRegisters is state shared by Export, which
 * resets it for each step, and by the record writers, which increment it.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using Newtonsoft.Json;

using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.EntityClient;

using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using System.ServiceModel;
using System.Security;
using System.Security.Permissions;

using System.Net.Sockets;



using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using FenteDex.SynchService.ViewModel.Properties;

using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// One instance carries IsUpdatedBd and CountRegisters across calls, so two Export calls
    /// running at the same time on one instance would mix their counts.
    /// </summary>
    public class IExportSankhya : IExport
    {
        #region Variáveis Globais

        /// <summary>
        /// Set only after UpdateBd succeeds, so UpdateDB runs the schema update at most once per
        /// instance; a failed update leaves it false and the next call tries again.
        /// </summary>
        private bool IsUpdatedBd = false;

        /// <summary>
        /// Backing field for Log, filled on first use.
        /// </summary>
        private EventLog _log;

        /// <summary>
        /// Batch size: each query for unstamped rows (or coupon keys) takes at most this many per
        /// run, so a backlog drains over several Export runs.
        /// </summary>
        private const int TakeMax = 50;

        /// <summary>
        /// Timestamp column that the Update script adds to every EnumSynch table; every export
        /// query selects rows where it is null, and ReadingFileStamp sets it to GETDATE() once the
        /// rows are in the export folder.
        /// </summary>
        private const string CONST_NameColumnStamp = "SynchExport_Stamp";
        /// <summary>
        /// Index name for the stamp column, used both when creating and when dropping the index.
        /// </summary>
        private const string CONST_NameIndexColumnStamp = "Idx_SynchExport_Stamp";

        #region PARAMETROS FenteDex
        /// <summary>
        /// Identification values written only into the R01 header by Registro_R01, where
        /// RemoveIlegalChars strips their separators before padding.
        /// </summary>
        private const string CONST_FENTEDEX_CNPJ = "11.111.111/0001-11";
        private const string CONST_FENTEDEX_IE = "11.111.111-1";
        private const string CONST_FENTEDEX_IM = "1111";
        private const string CONST_FENTEDEX_RAZAOSOCIAL = "EMPRESA EXEMPLO SISTEMAS LTDA";
        private const string CONST_FENTEDEX_PROGRAMA = "BELTADEX";
        private const string CONST_FENTEDEX_VERSAO = "6.1.19";
        private const string CONST_FENTEDEX_VERSAO_PAF = "2.01";
        #endregion

        /// <summary>
        /// Each member describes one source table. Its numeric value (0 for the first, counting up)
        /// serves as loop index, dictionary key and CSV file prefix, so members must keep default
        /// consecutive values, and their order must not change while key CSV files from an earlier
        /// run may still exist.
        /// </summary>
        private enum EnumSynch
        {
            /// <summary>
            /// Display names the step in reports, Table and ColPk feed the generated SQL,
            /// IsCreateID adds a Synch_ID column and index, Trigger names the trigger to create,
            /// and WS is the output name template: {0} gets ddMMyyyy_HHmmss and {1} an optional
            /// serial suffix plus .txt, giving ENCERRANTES_ddMMyyyy_HHmmss.txt here.
            /// </summary>
            [SynchAtt(Display = "Encerrantes para LMC", Table = "Movimentações"            , ColPk = "Código"                  , IsCreateID = true, Trigger = "_Movimentacoes_SSSankhya"                          , WS = "ENCERRANTES_{0}{1}")]                       MovimentacaoCaixa,
            [SynchAtt(Display = "Abastecimentos", Table = "Movimentações em Vendas - Automação", ColPk = "Código"               , IsCreateID = true, Trigger = "_MovimentoAutomacao_SSSankhya"       , WS = "ABASTECIMENTOS_{0}{1}")]            MovimentacaoEmVendasAutomacao,
            [SynchAtt(Display = "Registro R04,R05,R07", Table = "Movimentações em Vendas"              , ColPk = "Código"               , IsCreateID = true, Trigger = "_MovimentacoesVendas_SSSankhya"      , WS = "MOVTS_{0}{1}")]                     MovimentacaoEmVendas,
            [SynchAtt(Display = "Registro R04,R05,R07 Canc.", Table = "Movimentacoes_CancelamentosNaECF"             , ColPk = "IDCancelamentoECF"    , IsCreateID = true, Trigger = "_MovimentoCancelamentoECF_SSSankhya")]              MovimentacaoCancelamentosEcf,
            [SynchAtt(Display = "Registro R02,R03", Table = "Mapa Resumo"                              , ColPk = "CodigoPK"                   , IsCreateID = true, Trigger = "_MapaResumo_SSSankhya")]                           MapaResumo,
            /// <summary>
            /// WS has no placeholders, so string.Format returns it unchanged and the step's output
            /// is the folder NFe under PathFiles. This member and the next share one table and one
            /// trigger, so every schema statement for that table is emitted twice.
            /// </summary>
            [SynchAtt(Display = "Notas - NFe", Table = "NotasFiscais_Movimentos"                     , ColPk = "Codigo"                   , IsCreateID = true, Trigger = "_NotasFiscaisMovimentos_SSSankhya"  , WS = "NFe")]                   NotasFiscais,
            [SynchAtt(Display = "Notas - NFCe", Table = "NotasFiscais_Movimentos"                     , ColPk = "Codigo"                   , IsCreateID = true, Trigger = "_NotasFiscaisMovimentos_SSSankhya"   , WS = "NFCe")]                  NotasFiscaisConsumidor,
            /// <summary>
            /// This member and those after it have neither WS nor Trigger: Export skips them and
            /// Triggers creates nothing for them, while the column and index scripts still cover
            /// their tables.
            /// </summary>
            [SynchAtt(Display = "Impressoras Fiscais", Table = "Impressoras Fiscais"                     , ColPk = "Código")]                  ImpressorasFiscais,
            [SynchAtt(Display = "Bombas", Table = "Bombas"                     , ColPk = "Código")]                  Bombas,
            [SynchAtt(Display = "Meios de Pagto ECF", Table = "T001_MeiosDePagtoUtilizadosNaECF"                     , ColPk = "T001_ID")]                  MeiosDePagtoEcf,
            [SynchAtt(Display = "Cartões", Table = "Movimentações em Cartões de Crédito"                     , ColPk = "Código")]                  MovimentacaoEmCartoes,
            [SynchAtt(Display = "Cheques", Table = "Movimentações em Cheques"                     , ColPk = "Código")]                  MovimentacaoEmCheques,
            [SynchAtt(Display = "Contas a Receber", Table = "Contas a Receber"                     , ColPk = "Código")]                  ContasAReceber,
        }

        /// <summary>
        /// Lists every EnumSynch member by casting 0 to count−1, which holds only while the members
        /// keep their default consecutive values.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> enums = new List<Enum>();

                for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
                {
                    enums.Add((EnumSynch)i);
                }

                return enums;
            }
        }

        /// <summary>
        /// Temp folder for the key CSV files. The trailing separator matters because
        /// ReadingFileStamp strips this exact prefix from each full path and reads the type number
        /// from the first three characters that remain.
        /// </summary>
        private string PathIds { get { return Path.Combine(System.IO.Path.GetTempPath(), "TSSS_IDs" + Path.DirectorySeparatorChar); } }

        /// <summary>
        /// Temp staging folder where the writers create their output before Export moves it into
        /// the configured export folder.
        /// </summary>
        private string PathFiles { get { return Path.Combine(System.IO.Path.GetTempPath(), "TSSS_Files" + Path.DirectorySeparatorChar); } }

        private EventLog Log
        {
            get
            {
                // On first use, registers the event source when the log does not exist yet, then
                // opens that log on this machine under the same source name.
                if (_log == null)
                {
                    if (!EventLog.Exists("SS - FenteDex"))
                    {
                        EventLog.CreateEventSource(new EventSourceCreationData(string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()), "SS - FenteDex"));
                    }

                    _log = new EventLog("SS - FenteDex", Environment.MachineName, string.Format("{0} [{1}]", "TS - Synch Service", Resources.EnumTypeService.Export.GetStringValue()));
                    // Full logs overwrite old entries; where the policy change is not supported,
                    // NotSupportedException is ignored so logging still works.
                    try { _log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
                }

                return _log;
            }
            set { _log = value; }
        }

        /// <summary>
        /// Records written by the current step. Writers count differently: per row for ABS, R02,
        /// R05, NFe and NFCe; per movement rather than per line for ENC; per coupon for R04; per
        /// call for R03; per payment line for R07.
        /// </summary>
        private long CountRegisters { get; set; }

        #endregion

        #region Criação Columns

        /// <summary>
        /// Runs the Update script against the database of a new DBModel, only the first time it
        /// succeeds on this instance.
        /// </summary>
        public void UpdateDB(SettingConfig_SS fileConfig)
        {
            var model = new DBModel();

            if (!IsUpdatedBd)
            {
                UpdateBd(model);
            }
        }

        /// <summary>
        /// Builds the SQL script for options and, when stringConnection is non-empty, runs it on a
        /// new connection. On success stringConnection is replaced by the script text, so passing
        /// an empty string only generates the script. An option outside the three cases yields an
        /// empty script. Errors are rethrown as a plain Exception carrying only the message.
        /// </summary>
        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
            try
            {
                var script = new StringBuilder();

                switch (options)
                {
                    // Columns are added first because the triggers and indexes that follow refer
                    // to the stamp and Synch_ID columns.
                    case Resources.EnumInterfaceOptionsBD.Update:
                        script.AppendLine(AddColumns());
                        script.AppendLine(AddSynchID());
                        script.AppendLine(Triggers());
                        script.AppendLine(AddIndexColumns());
                        break;

                    case Resources.EnumInterfaceOptionsBD.ClearStamp:
                        script.AppendLine(UpdateClearStamp());
                        break;

                    // Drops follow the numeric suffixes: triggers, then indexes, then the stamp
                    // column, then the Synch_ID index and column, so objects that use a column go
                    // before the column.
                    case Resources.EnumInterfaceOptionsBD.Destroy:
                        script.AppendLine(DestroyTriggers_001());
                        script.AppendLine(DestroyIndexs_002());
                        script.AppendLine(DestroyColumns_003());
                        script.AppendLine(DestroyIndexsGuidID_004());
                        script.AppendLine(DestroyColumnsGuidID_005());
                        break;

                    default:
                        break;
                }

                if (!string.IsNullOrEmpty(stringConnection))
                {
                    var con = new SqlConnection(stringConnection);
                    con.Open();
                    Resources.ExecuteScript(script.ToString(), con);
                    con.Dispose();
                    con.Close();
                }

                stringConnection = script.ToString();
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(sqlEx.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Serviços Exportação

        /// <summary>
        /// Runs one export pass. Each step has its own try/catch, so a failure in one table marks
        /// only that step as an error and the loop goes on. Failures outside a step (no destination
        /// folder, folder creation, the ECF query) end the run early. In both cases the finally
        /// block writes the report to the event log and to the summary file.
        /// </summary>
        public void Export(SettingConfig_SS fileConfig)
        {
            string retorno = string.Empty;
            string nameFile = string.Empty;
            var logList = new List<objPrintReport>();

            try
            {
                DBModel model = new DBModel();

                // With no destination folder the run stops before any folder is touched; the outer
                // catch logs it and the finally block still writes an empty report.
                if (string.IsNullOrEmpty(fileConfig.SettingFilesExport))
                {
                    throw new InvalidOperationException("Serviço sem parametrização de Caminho para destinação dos arquivos de Exportação para busca dos registros.");
                }

                // Only this service's entries are dropped from the shared summary list, so it
                // shows the current export run while other services' entries stay.
                Base.ResumeSynch.RemoveAll(a => a.TypeService == Resources.EnumTypeService.Export);

                Resources.CreatePath(PathIds, true);

                Resources.CreatePath(PathFiles, true);

                // Only ECFs that are not deactivated and have a sequential number; Registro_R01
                // parses that number with Convert.ToInt64. The ENC, ABS, NFe and NFCe steps ignore
                // ecf, so they run once per ECF. Each successful step stamps its rows before the
                // next ECF, so every repetition takes the next batch of up to TakeMax rows.
                var ecfs = model.Impressoras_Fiscais.Where(a => a.Desativado == false && !string.IsNullOrEmpty(a.NumeroSequencial)).ToList();

                foreach (var ecf in ecfs)
                {
                    for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
                    {
                        #region [ TryCatch chamada métodos ]

                        // Only members with a WS template are exported; i doubles as the EnumSynch
                        // value and as the key under which the writers file their IDs.
                        if (!string.IsNullOrEmpty(((EnumSynch)i).GetWS()))
                        {
                            var idsFile = new Dictionary<int, string>();

                            retorno = string.Empty;
                            nameFile = string.Empty;

                            var print = new objPrintReport();
                            print.id = i;
                            print.NameDisplay = ((EnumSynch)i).GetDisplay();
                            // Passo1 to Passo3 start as N and turn to S once the output is moved,
                            // the key CSV is written and the rows are stamped, so the report shows
                            // how far a step got before any exception.
                            print.Passo1 = "N"; print.Passo2 = "N"; print.Passo3 = "N";

                            CountRegisters = 0;

                            try
                            {
                                // For MovimentacaoEmVendas, {1} gets "_" plus the decrypted ECF
                                // serial, giving MOVTS_ddMMyyyy_HHmmss_<serial>.txt. Other
                                // templates get only .txt in {1}. The NFe and NFCe templates have
                                // no placeholders, so their name is just a folder name.
                                nameFile = string.Format(((EnumSynch)i).GetWS(), DateTime.Now.ToString("ddMMyyyy_HHmmss")
                                    , ((EnumSynch.MovimentacaoEmVendas == (EnumSynch)i) ? "_" + TsCripto.DesencriptarECF(ecf.Número_Série_ECF) : string.Empty) + ".txt");

                                // Appends the records to PathFiles plus nameFile (a .txt file, or
                                // XML files in a subfolder for NFe and NFCe). Returns the exported
                                // keys per EnumSynch value; the ECF coupon step can return several
                                // keys.
                                idsFile = ChoiceGetRegister(model, i, Path.Combine(PathFiles, nameFile), ecf);

                                print.QtdeRegistros = CountRegisters;

                                // An empty dictionary means no row was written, so nothing is
                                // moved or stamped and the step reports success with no records.
                                if (idsFile.Any())
                                {
                                    // Text steps produce a single file. XML steps produce a
                                    // folder, whose .xml files are moved flat into the export
                                    // folder under their own names. File.Move throws when the
                                    // destination file already exists, and the step's catch turns
                                    // that into an error entry.
                                    if (File.Exists(Path.Combine(PathFiles, nameFile)))
                                    {
                                        File.Move(Path.Combine(PathFiles, nameFile), Path.Combine(fileConfig.SettingFilesExport, nameFile));
                                    }
                                    else if (Directory.Exists(Path.Combine(PathFiles, nameFile)))
                                    {
                                        foreach (var xml in Directory.GetFiles(Path.Combine(PathFiles, nameFile), "*.xml", SearchOption.AllDirectories))
                                        {
                                            File.Move(xml, Path.Combine(fileConfig.SettingFilesExport, Path.GetFileName(xml)));
                                        }
                                    }
                                    print.Passo1 = "S";

                                    // Each key list becomes its own CSV, named with the
                                    // three-digit EnumSynch value and yyMMddHHmm; key 2 gives
                                    // 002_<yyMMddHHmm>.csv. ReadingFileStamp reads that prefix
                                    // back to find the table. The file holds the
                                    // delimiter-terminated list on one line.
                                    foreach (var id in idsFile.ToList())
                                    {
                                        if (!string.IsNullOrEmpty(id.Value))
                                        {
                                            nameFile = Path.Combine(PathIds, id.Key.ToString("000") + "_" + DateTime.Now.ToString("yyMMddHHmm") + ".csv");

                                            using (StreamWriter sw = new StreamWriter(nameFile))
                                            {
                                                sw.WriteLine(id.Value);
                                            }

                                            print.Passo2 = "S";
                                        }
                                    }

                                    // Stamps every CSV in PathIds, including any left by an
                                    // earlier run, and deletes each file afterwards; rows are
                                    // stamped only after their output reached the export folder.
                                    ReadingFileStamp(model);
                                    print.Passo3 = "S";

                                    // The first character of retorno is a status flag, 1 for
                                    // success and 0 for error; the finally block splits it into
                                    // IsError and Message.
                                    retorno = "1Exportado pacote com Sucesso!";
                                }
                                else
                                {
                                    retorno = "1Sem registro para ser Exportado!";
                                }
 
                            }
                            catch (DbUpdateConcurrencyException)
                            { retorno = "0BancoDadosConcorrencia() Ocorreu uma atualização ou exclusão no lote de arquivo gerado. Por este motivo foi removido da importação."; }

                            catch (Exception exGeral)
                            { retorno = "0ExceçãoGeral() " + exGeral.Message; }

                            finally
                            {
                                // Every path through the try and both catches assigns a flagged
                                // message, so retorno has at least one character here.
                                print.Message = retorno.Substring(1, retorno.Count() - 1);
                                print.IsError = retorno.Substring(0, 1) == "0";

                                // On error the staged output of this step is deleted so it is not
                                // exported later.
                                if (print.IsError) 
                                {
                                    if (File.Exists(Path.Combine(PathFiles, nameFile)))
                                    {
                                        File.Delete(Path.Combine(PathFiles, nameFile));
                                    }
                                }

                                logList.Add(print);

                                // One summary entry per step with step number, table, count and
                                // message; the status flag chooses between the error and success
                                // icon.
                                Base.ResumeSynch.Add(new objResumeSynch
                                {
                                    Date = DateTime.Now,
                                    Description = string.Format("ID: {0} Tabela: {1} Qtde: {2} ({3})", i, ((EnumSynch)i).GetTable(), print.QtdeRegistros, print.Message),
                                    Table = ((EnumSynch)i).GetTable(),
                                    TypeService = Resources.EnumTypeService.Export,
                                    TypeInformation = retorno.Substring(0, 1) == "0" ? Resources.EnumTypeImage.Error : Resources.EnumTypeImage.Success,
                                });
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors outside the per-step handling reach the event log here; step errors
                // go into the report instead.
                Log.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                // Runs even after an early failure, so a report, possibly empty, and the summary
                // file are still produced.
                Resources.CreateReportEventLog(Resources.EnumTypeService.Export, logList, Log);
                Resources.CreateLogFile(Resources.EnumTypeService.Export, Base.ResumeSynch);
            }
        }
        
        /// <summary>
        /// Reads back every key CSV in path order (type number first, then time) and sets the stamp
        /// on each listed row, then deletes the file. The type is the first three characters of the
        /// name: 005_… maps to NotasFiscais, and so to table NotasFiscais_Movimentos and key column
        /// Codigo.
        /// </summary>
        private void ReadingFileStamp(DBModel model)
        {
            var files = Directory.GetFiles(PathIds, "*.csv", SearchOption.AllDirectories).OrderBy(a => a);

            foreach (var file in files)
            {
                // Works because PathIds is an exact prefix of every path GetFiles returns for it.
                // A name that does not start with three digits makes Convert.ToInt16 throw into
                // the step's catch in Export.
                short typeFile = Convert.ToInt16(file.Replace(PathIds, string.Empty).Substring(0, 3));

                var sr = new StreamReader(file, Encode.GetEncodingFile(file));
                var arq = sr.ReadToEnd();
                sr.Close();

                // Splits on the delimiter, which must be a single character for char.Parse, and
                // drops the last piece: the line break that WriteLine put after the trailing
                // delimiter. With delimiter d, the text 12d15d plus a newline yields 12, 15 and
                // the dropped newline.
                var listFile = arq.Split(char.Parse(Base.ConstDelSynch)).ToList();
                listFile.RemoveAt(listFile.Count - 1);

                // An empty file runs no updates but is still deleted below.
                if (!string.IsNullOrEmpty(arq))
                {
                    // Table and column names come from EnumSynch and are formatted into the SQL
                    // text; the key goes in as the @id parameter, one UPDATE per key.
                    var modelSetTime = @"UPDATE [{0}] SET {1} = GETDATE() WHERE {2} = @id";
                
                    foreach (var id in listFile.ToList())
                    {
                        ModifyTriggerBD(model, false, typeFile);
                        model.Database.ExecuteSqlCommand(string.Format(modelSetTime, ((EnumSynch)typeFile).GetTable(), IExportSankhya.CONST_NameColumnStamp, ((EnumSynch)typeFile).GetColumnPk()), new SqlParameter("@id", id));
                        ModifyTriggerBD(model, true, typeFile);
                    } 
                }

                File.Delete(file);
            }
        }

        private void ModifyTriggerBD(DBModel model, bool isEnable, int idRegistro)
        {
            switch (idRegistro)
            {
                case (int)IExportSankhya.EnumSynch.MovimentacaoCaixa:
                    break;

                case (int)IExportSankhya.EnumSynch.MovimentacaoEmVendasAutomacao:
                    break;

                case (int)IExportSankhya.EnumSynch.MovimentacaoEmVendas:
                    break;

                case (int)IExportSankhya.EnumSynch.MovimentacaoCancelamentosEcf:
                    break;

                case (int)IExportSankhya.EnumSynch.MapaResumo:
                    break;

                case (int)IExportSankhya.EnumSynch.NotasFiscais:
                    break;
            } 
        }

        #endregion

        #region Scripts

        /// <summary>
        /// Runs the Update script on the connection string of the given DBModel. Any failure is
        /// replaced by a generic InvalidOperationException, so the original error text is not
        /// passed on, and IsUpdatedBd stays false.
        /// </summary>
        private void UpdateBd(DBModel model)
        {
            try
            {
                var stringConnection = model.Database.Connection.ConnectionString;

                DataBase(ref stringConnection, Resources.EnumInterfaceOptionsBD.Update);

                IsUpdatedBd = true;
            }
            catch (Exception) { throw new InvalidOperationException("Não foi possivel atualizar o banco de dados local."); }
        }

        /// <summary>
        /// Builds the trigger scripts: one per member that names a trigger, choosing the template
        /// by the delete flag.
        /// </summary>
        private string Triggers()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()) && ((EnumSynch)i).GetIsAddTgrDel())
                {
                    // {4} is replaced in the template text before string.Format, so the filter
                    // becomes part of the format string and any braces in it would be read as
                    // placeholders. {5} receives the service name.
                    var script = Properties.Resources.TriggerDelAndUpdt.Replace("{4}", ((EnumSynch)i).GetFilterTriggerUpdt());
                    sql.AppendLine(string.Format(script, ((EnumSynch)i).GetTrigger(), ((EnumSynch)i).GetTable(), ((EnumSynch)i).GetColumnPk(), IExportSankhya.CONST_NameColumnStamp, ((EnumSynch)i).GetFilterTriggerUpdt(), "FenteDex.SynchService"));
                }
                else if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()))
                {
                    // Members with a trigger but no delete flag use the update-only template, with
                    // trigger name, table, key column and stamp column as {0} to {3}.
                    sql.AppendLine(string.Format(Properties.Resources.TriggerUpdt, ((EnumSynch)i).GetTrigger(), ((EnumSynch)i).GetTable(), ((EnumSynch)i).GetColumnPk(), IExportSankhya.CONST_NameColumnStamp));
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// One AddColumns statement per member with a table; every member sets Table, so each
        /// listed table gets the stamp column.
        /// </summary>
        private string AddColumns()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.AddColumns, ((EnumSynch)i).GetTable(), IExportSankhya.CONST_NameColumnStamp));
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Adds the stamp index on every table, and for members flagged IsCreateID a second index,
        /// idxSynch_ID, on Synch_ID.
        /// </summary>
        private string AddIndexColumns()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.AddIndexColumns, ((EnumSynch)i).GetTable(), IExportSankhya.CONST_NameColumnStamp, IExportSankhya.CONST_NameIndexColumnStamp));
                }

                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()) && ((EnumSynch)i).IsCreateID())
                {
                    sql.AppendLine(string.Format(Properties.Resources.AddIndexGuid, ((EnumSynch)i).GetTable(), "Synch_ID", "idxSynch_ID"));
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Adds Synch_ID only to members flagged IsCreateID that also name a key column.
        /// </summary>
        private string AddSynchID()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (((EnumSynch)i).IsCreateID() && !string.IsNullOrEmpty(((EnumSynch)i).GetColumnPk()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.AddSynchID, ((EnumSynch)i).GetTable(), "Synch_ID"));
                }
            }

            return sql.ToString();
        }

        #region Clear

        /// <summary>
        /// Emits the StampUpdateClear template once per table, passing the table and the stamp
        /// column name.
        /// </summary>
        private string UpdateClearStamp()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.StampUpdateClear, ((EnumSynch)i).GetTable(), IExportSankhya.CONST_NameColumnStamp));
                }
            }

            return sql.ToString();
        }

        #endregion

        #region Destroy

        private string DestroyTriggers_001()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTrigger()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.DropTrigger_001, ((EnumSynch)i).GetTrigger()));
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Drops both the stamp index and idxSynch_ID on every table that has a Table value.
        /// </summary>
        private string DestroyIndexs_002()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.DropIndex_002, ((EnumSynch)i).GetTable(), IExportSankhya.CONST_NameIndexColumnStamp));
                    sql.AppendLine(string.Format(Properties.Resources.DropIndex_002, ((EnumSynch)i).GetTable(), "idxSynch_ID"));
                }
            }

            return sql.ToString();
        }

        private string DestroyColumns_003()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.DropColumn_003, ((EnumSynch)i).GetTable(), IExportSankhya.CONST_NameColumnStamp));
                }
            }

            return sql.ToString();
        }

        private string DestroyIndexsGuidID_004()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    sql.AppendLine(string.Format(Properties.Resources.DropIndexsGuidID_004, ((EnumSynch)i).GetTable(), "Synch_ID"));
                }
            }

            return sql.ToString();
        }

        private string DestroyColumnsGuidID_005()
        {
            var sql = new StringBuilder();

            for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
            {
                if (!string.IsNullOrEmpty(((EnumSynch)i).GetTable()))
                {
                    // Reuses the DropColumn_003 template with Synch_ID as the column, so one drop
                    // statement shape serves both columns.
                    sql.AppendLine(string.Format(Properties.Resources.DropColumn_003, ((EnumSynch)i).GetTable(), "Synch_ID"));
                }
            }

            return sql.ToString();
        }
        #endregion

        #endregion

        #region Requisição Select (Query)

        /// <summary>
        /// Dispatches one export step by its EnumSynch value and collects the written keys per
        /// table. Members outside the six cases return an empty dictionary. Most steps file their
        /// single result under idRegister; the ECF coupon step can return up to three entries,
        /// because one file holds records from several tables.
        /// </summary>
        public Dictionary<int, string> ChoiceGetRegister(DBModel model, int idRegister, string sPath, Impressoras_Fiscais ecf)
        {
            string retorno = string.Empty;
            var idsFile = new Dictionary<int, string>();

            #region ChoiceGetRegister
            switch (idRegister)
            {
                case (int)IExportSankhya.EnumSynch.MovimentacaoCaixa:
                    retorno = Encerrantes(model, sPath);
                    break;

                case (int)IExportSankhya.EnumSynch.MovimentacaoEmVendasAutomacao:
                    retorno = Abastecimentos(model, sPath);
                    break;

                case (int)IExportSankhya.EnumSynch.MovimentacaoEmVendas:

                    var ret_ids = string.Empty;
                    var ret_ids_1 = string.Empty;

                    // Writes R01, then R02 and R03, then R04, R05 and R07 into the same file, so
                    // the record order in the file follows these calls. retorno keeps only the
                    // Mapa Resumo keys from Registro_R02, since Registro_R01 returns an empty
                    // string.
                    retorno = Registro_R01(model, ecf, sPath);
                    retorno = Registro_R02(model, ecf, sPath);
                    // ret_ids_1 receives the cancellation keys that Registro_R05 collects for
                    // reversed items; the returned string holds the sale item keys.
                    ret_ids = Registro_R04(model, ecf, sPath, ref ret_ids_1);

                    //DICTIONARY ITEMS ECF
                    if (!string.IsNullOrEmpty(retorno)) { idsFile.Add((int)EnumSynch.MapaResumo, retorno); }
                    // Each entry is added only when its key list is non-empty, so ReadingFileStamp
                    // stamps only tables that actually had rows written.
                    if (!string.IsNullOrEmpty(ret_ids)) { idsFile.Add((int)EnumSynch.MovimentacaoEmVendas, ret_ids); }
                    if (!string.IsNullOrEmpty(ret_ids_1)) { idsFile.Add((int)EnumSynch.MovimentacaoCancelamentosEcf, ret_ids_1); }
                    break;

                case (int)IExportSankhya.EnumSynch.NotasFiscais:
                    // sPath is PathFiles plus NFe, and Registro_NFe adds another NFe folder, so
                    // files land in PathFiles\NFe\NFe; Export finds them by searching
                    // PathFiles\NFe recursively.
                    retorno = Registro_NFe(model, Path.Combine(sPath, "NFe"));
                    break;

                case (int)IExportSankhya.EnumSynch.NotasFiscaisConsumidor:
                    retorno = Registro_NFCe(model, Path.Combine(sPath, "NFCe"));
                    break;
            } 
            #endregion

            // The coupon step is left out here because its keys were already split across three
            // entries above.
            if (!string.IsNullOrEmpty(retorno) && idRegister != (int)IExportSankhya.EnumSynch.MovimentacaoEmVendas) { idsFile.Add(idRegister, retorno); }

            return idsFile;
        }

        /// <summary>
        /// Writes one ABS line per unstamped automation sale (up to TakeMax) and returns their
        /// Código values, each followed by the delimiter. Without an ECF or a matching ECF sale,
        /// the serial, model, CCF, COO, shift and opening date stay empty and are padded to width.
        /// </summary>
        private string Abastecimentos(DBModel model, string path)
        {
            var ret_ids = new StringBuilder();

            var abastecimentos = model.Movimentações_em_Vendas___Automação.Where(a => a.SynchExport_Stamp == null).Take(IExportSankhya.TakeMax).ToList();

            if (abastecimentos.Any())
            {
                foreach (var item in abastecimentos)
                {
                    var linha = new StringBuilder();
                    // Reload replaces cached values, so each line is built from what the database
                    // holds now.
                    model.Entry(item).Reload();

                    string Reg1 = string.Empty;
                    string Reg2 = string.Empty;
                    string Reg3 = string.Empty;
                    string CCF = string.Empty;
                    string COO = string.Empty;
                    string Caixa = string.Empty;
                    string DtMovAberto = string.Empty;

                    double ValorUnitarioNosUsos;

                    int Coo = 0;

                    // An IDECF of null or 0 skips the ECF and sale lookups entirely.
                    if (item.IDECF != null && item.IDECF != 0)
                    {
                        var ecf = model.Impressoras_Fiscais.Where(a => a.Código == item.IDECF).FirstOrDefault();

                        if (ecf != null)
                        {
                            Reg1 = TsCripto.DesencriptarECF(ecf.Número_Série_ECF);
                            Reg2 = ecf.MFAdicional;
                            Reg3 = ecf.Modelo;

                            // NumeroUsuario is parsed to drop leading zeros and later padded to
                            // two digits, so "001" becomes "01".
                            var usuarioNum = Convert.ToInt64(ecf.NumeroUsuario);
                            CCF = usuarioNum.ToString();

                            // A null COO becomes 0, so the sale lookup below searches coupon
                            // number 0.
                            COO = item.COO == null ? "0" : item.COO.Value.ToString();

                            Coo = Convert.ToInt32(COO);
                        }

                        // Shift (Caixa) and opening date come from the ECF sale with the same ECF
                        // and coupon number that has an opening date.
                        var mov = model.Movimentações_em_Vendas.Where(a => a.Código_ECF == item.IDECF && a.Número_Cupom_Fiscal == Coo && a.Data_Abertura != null).FirstOrDefault();

                        if (mov != null)
                        {
                            Caixa = mov.Caixa;
                            DtMovAberto = mov.Data_Abertura.Value.ToString("yyyyMMdd");
                        }
                    }

                    // Total value of the fueling, price per litre times quantity: 5.5 × 40 = 220,
                    // later written as 220000 padded to 14 digits.
                    ValorUnitarioNosUsos = Convert.ToDouble(item.ValorPorLitro) * item.Qtde.Value;

                    #region Gerar Linha
                    linha.Append("ABS");
                    linha.Append(Reg1.PadRight(20));
                    linha.Append(Reg2.PadRight(1));
                    linha.Append(Reg3.PadRight(20));
                    linha.Append(CCF.PadLeft(2, '0'));
                    linha.Append(COO.PadLeft(6, '0'));
                    linha.Append(item.Data_Movimento.Value.ToString(@"yyyyMMdd").PadRight(8));
                    linha.Append(item.Hora_Movimento.Value.ToString(@"HHmmss").PadRight(6));
                    linha.Append(item.IDTanque.PadLeft(3));
                    linha.Append(item.Bombas.IDBomba.PadLeft(3));
                    linha.Append(item.Bomba.PadLeft(3));
                    // Numeric fields share one pattern: Resources.Truncate, times 1000, printed
                    // with up to three decimals and left-padded with zeros. A value that Truncate
                    // leaves at 1234.5 becomes 1234500 and then 00000001234500.
                    linha.Append((Resources.Truncate(item.EncerranteInicial.Value) * 1000d).ToString("0.###").PadLeft(14, '0'));
                    linha.Append((Resources.Truncate(item.Encerrante.Value) * 1000d).ToString("0.###").PadLeft(14, '0'));
                    linha.Append((Resources.Truncate(item.Qtde.Value) * 1000d).ToString("0.###").PadLeft(14, '0'));
                    linha.Append((Resources.Truncate(Convert.ToDouble(item.ValorPorLitro)) * 1000d).ToString("0.###").PadLeft(11, '0'));
                    linha.Append((Resources.Truncate(Convert.ToDouble(item.ValorCusto)) * 1000d).ToString("0.###").PadLeft(11, '0'));
                    linha.Append((Resources.Truncate(ValorUnitarioNosUsos) * 1000d).ToString("0.###").PadLeft(14, '0'));
                    // A null employee or identifier is written as 0, and a null usage type as P.
                    linha.Append((item.IDFuncionario == null ? "0" : item.IDFuncionario).PadLeft(6, '0'));
                    linha.Append((item.IDIdentFID == null ? "0" : item.IDIdentFID).PadLeft(20));
                    linha.Append(item.TipoDeUso == null ? "P" : item.TipoDeUso);
                    linha.Append(Caixa.PadRight(3));
                    linha.Append(DtMovAberto.PadRight(8));
                    #endregion

                    // The file is opened in append mode for each line, so all records of the step
                    // build up in one file, which is created only when the first line is written.
                    using (StreamWriter sw = new StreamWriter(path, true))
                    {
                        sw.WriteLine(linha.ToString());
                    }

                    CountRegisters++;

                    ret_ids.AppendFormat("{0}{1}", item.Código, Base.ConstDelSynch);
                }
            }

            return ret_ids.ToString();
        }

        /// <summary>
        /// Writes ENC lines for up to TakeMax unstamped cash movements that have both opening and
        /// closing dates, one line per meter reading, and returns the movement Código values.
        /// </summary>
        private string Encerrantes(DBModel model, string path)
        {
            var ret_ids = new StringBuilder();

            var movimentacoes = model.Movimentações.Where(a => a.Data_Abertura != null && a.Data_Fechamento != null && a.SynchExport_Stamp == null).Take(IExportSankhya.TakeMax).ToList();

            if (movimentacoes.Any())
            {
                foreach (var mov in movimentacoes)
                {
                    model.Entry(mov).Reload();

                    #region Registro 04
                    foreach (var mc in mov.L021_MC_Leituras)
                    {
                        var linha = new StringBuilder();
                        // Volume = closing − opening − L021_Afericao: 1250.5 − 1000 − 20 = 230.5,
                        // written as 230500 padded to 14. Its value is volume times L021_VPL.
                        double volume = (mc.L021_Fechamento - mc.L021_Abertura - mc.L021_Afericao);
                        var ValorEncerrante = Resources.Truncate(volume);

                        linha.Append("ENC");
                        linha.Append(mov.Caixa.PadLeft(3));
                        linha.Append(mov.Data_Abertura.Value.ToString(@"yyyyMMdd").PadRight(8));
                        // L021_IDBico is appended without padding, so its own length sets the
                        // width of that field.
                        linha.Append(mc.L021_IDBico);
                        linha.Append((Resources.Truncate(mc.L021_Abertura) * 1000d).ToString("0.###").PadLeft(14, '0'));
                        linha.Append((Resources.Truncate(mc.L021_Fechamento) * 1000d).ToString("0.###").PadLeft(14, '0'));
                        linha.Append((Resources.Truncate(mc.L021_Afericao) * 1000d).ToString("0.###").PadLeft(14, '0'));
                        linha.Append(mc.L021_IDBomba.PadLeft(3));
                        linha.Append(mc.L021_IDTanque.PadLeft(3));
                        linha.Append((Resources.Truncate(ValorEncerrante) * 1000d).ToString("0.###").PadLeft(14, '0'));
                        linha.Append((Resources.Truncate(mc.L021_VPL) * 1000d).ToString("0.###").PadLeft(11, '0'));
                        linha.Append((Resources.Truncate(ValorEncerrante * mc.L021_VPL) * 1000d).ToString("0.###").PadLeft(14, '0'));

                        using (StreamWriter sw = new StreamWriter(path, true))
                        {
                            sw.WriteLine(linha.ToString());
                        }
                    }
                    #endregion

                    // Counted once per movement, not per ENC line; a movement without readings
                    // writes no line, but its key is still returned and stamped.
                    CountRegisters++;

                    ret_ids.AppendFormat("{0}{1}", mov.Código, Base.ConstDelSynch);
                }
            }

            return ret_ids.ToString();
        }
        
        /// <summary>
        /// Appends the R01 header for this ECF when a company row exists, combining ECF identity,
        /// company registration numbers, the identification constants and the program MD5.
        /// </summary>
        private string Registro_R01(DBModel model, Impressoras_Fiscais ecf, string path)
        {
            var retorno = string.Empty;
            var ent = model.Empresa.FirstOrDefault();
            // MD5 row whose file name contains the program constant; without one, the field is 32
            // spaces.
            var md5 = model.S012_RelacaoMD5.FirstOrDefault(a => a.S012_Arquivo.Contains(IExportSankhya.CONST_FENTEDEX_PROGRAMA));

            if (ent != null)
            {
                var linha = new StringBuilder();

                model.Entry(ent).Reload();

                linha.Append("R01");
                linha.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));
                linha.Append(ecf.MFAdicional.PadRight(1));
                linha.Append(ecf.Tipo.PadRight(7));
                linha.Append(ecf.Marca.PadRight(20));
                linha.Append(ecf.Modelo.PadRight(20));
                linha.Append(ecf.VersaoFirmware.PadRight(10));
                // An empty DataHoraSB falls back to now, turned to text and parsed back with the
                // current culture, then written as yyyyMMddHHmmss.
                linha.Append(Convert.ToDateTime(string.IsNullOrEmpty(ecf.DataHoraSB) ? DateTime.Now.ToString() : ecf.DataHoraSB).ToString(@"yyyyMMddHHmmss").PadRight(14));
                // The sequential number is parsed and padded to three digits: "0007" becomes 7 and
                // then 007.
                linha.Append(Convert.ToInt64(ecf.NumeroSequencial).ToString().PadLeft(3, '0'));
                linha.Append(ent.CNPJ.RemoveIlegalChars().PadRight(14));
                linha.Append(ent.InscricaoEstadual.RemoveIlegalChars().PadRight(14));
                linha.Append(IExportSankhya.CONST_FENTEDEX_CNPJ.RemoveIlegalChars().PadRight(14));
                linha.Append(IExportSankhya.CONST_FENTEDEX_IE.RemoveIlegalChars().PadLeft(14, '0'));
                linha.Append(IExportSankhya.CONST_FENTEDEX_IM.RemoveIlegalChars().PadLeft(14, '0'));
                linha.Append(IExportSankhya.CONST_FENTEDEX_RAZAOSOCIAL.RemoveIlegalChars().PadRight(40));
                linha.Append(IExportSankhya.CONST_FENTEDEX_PROGRAMA.RemoveIlegalChars().PadRight(40));
                linha.Append(IExportSankhya.CONST_FENTEDEX_VERSAO.RemoveIlegalChars().PadRight(10));
                linha.Append((md5 == null ? string.Empty : md5.S012_MD5).PadRight(32));
                linha.Append(DateTime.Now.ToString(@"yyyyMMdd").PadRight(8));
                linha.Append(DateTime.Now.ToString(@"yyyyMMdd").PadRight(8));
                linha.Append(IExportSankhya.CONST_FENTEDEX_VERSAO_PAF.RemoveIlegalChars().PadLeft(4, '0'));

                using (StreamWriter sw = new StreamWriter(path, true))
                {
                    sw.WriteLine(linha.ToString());
                }
            }

            // Returns an empty string in every case, so the header adds no keys.
            return retorno;
        }

        /// <summary>
        /// Writes one R02 line per unstamped Mapa Resumo row of this ECF (up to TakeMax), then all
        /// their R03 lines after the R02 block, and returns the CodigoPK values.
        /// </summary>
        private string Registro_R02(DBModel model, Impressoras_Fiscais ecf, string path)
        {
            var ret_ids = new StringBuilder();
            var ret_ids_ft = new List<string>();
            var mRes = model.Mapa_Resumo.Where(a => a.Código_ECF == ecf.Código && a.SynchExport_Stamp == null).Take(IExportSankhya.TakeMax).ToList();

            if (mRes.Any())
            {
                foreach (var mr in mRes)
                {
                    var linha = new StringBuilder();

                    model.Entry(mr).Reload();

                    // Gross sales = GT_Final − GT_Inicial, clamped to 0 when negative and written
                    // in cents: 1000.00 to 1523.45 gives 52345, padded to 00000000052345.
                    decimal VendaBruta = mr.GT_Final.Value - mr.GT_Inicial.Value;
                    linha.Append("R02");
                    linha.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));
                    linha.Append(ecf.MFAdicional.PadRight(1));
                    linha.Append(ecf.Modelo.PadRight(20));
                    {
                        var CCF = Convert.ToInt64(ecf.NumeroUsuario);
                        linha.Append(CCF.ToString().PadLeft(2, '0'));
                        linha.Append(mr.Contador_Reduções.ToString().PadLeft(6, '0'));
                        linha.Append(mr.COO_Final.ToString().PadLeft(6, '0'));
                        linha.Append(mr.Contador_Reinício_Operação.ToString().PadLeft(6, '0'));
                        linha.Append(mr.Data.Value.ToString(@"yyyyMMdd").PadLeft(8));
                        linha.Append(mr.DataEmissao.Value.ToString(@"yyyyMMdd").PadLeft(8));
                        linha.Append(mr.HoraEmissao.Value.ToString(@"HHmmss").PadLeft(6));
                        linha.Append((VendaBruta < 0 ? 0m : VendaBruta * 100).ToString("0.##").PadLeft(14, '0'));
                        linha.Append((ecf.IncidenciaDescontoISSQN ? "S" : "N").PadLeft(1));

                        // R03 text is built now but written after the loop, so the file holds all
                        // R02 lines first.
                        ret_ids_ft.Add(this.Registro_R03(model, ecf, mr));

                        using (StreamWriter sw = new StreamWriter(path, true))
                        {
                            sw.WriteLine(linha.ToString());
                        }

                        CountRegisters++;

                        ret_ids.AppendFormat("{0}{1}", mr.CodigoPK, Base.ConstDelSynch);
                    }
                }

                foreach (var ret in ret_ids_ft)
                {
                    if (!string.IsNullOrEmpty(ret))
                    {
                        using (StreamWriter sw = new StreamWriter(path, true))
                        {
                            sw.WriteLine(ret);
                        }
                    }
                }
            }

            return ret_ids.ToString();
        }

        /// <summary>
        /// Builds the R03 lines for one reduction: one Registro_R03_Aux call for each fixed
        /// totalizer with a positive value, then one for each three-character property of
        /// Mapa_Resumo with a positive value. The trailing line break is cut so the caller's
        /// WriteLine does not leave an empty line.
        /// </summary>
        private string Registro_R03(DBModel model, Impressoras_Fiscais ecf, Mapa_Resumo MR)
        {
            var linhas = new StringBuilder();

            if (MR != null)
            {
                if (MR.Valor_Substituição > 0 && MR.Valor_Substituição.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "F1", MR.Valor_Substituição.Value, 0m));
                }
                if (MR.Valor_Ñ_Incidência > 0 && MR.Valor_Ñ_Incidência.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "N1", MR.Valor_Ñ_Incidência.Value, 0m));
                }
                if (MR.Valor_Isenção > 0 && MR.Valor_Isenção.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "I1", MR.Valor_Isenção.Value, 0m));
                }
                if (MR.Valor_Cancelamentos > 0 && MR.Valor_Cancelamentos.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "Can-T", MR.Valor_Cancelamentos.Value, 0m));
                }
                if (MR.Valor_Descontos > 0 && MR.Valor_Descontos.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "DT", MR.Valor_Descontos.Value, 0m));
                }
                if (MR.Valor_Acrescimos > 0 && MR.Valor_Acrescimos.HasValue)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "AT", MR.Valor_Acrescimos.Value, 0m));
                }
                if (MR.Valor_Servico_Substituicao > 0) 
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "FS1", MR.Valor_Servico_Substituicao, 0m));
                }
                if (MR.Valor_Servico_NaoIncidencia > 0)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "NS1", MR.Valor_Servico_NaoIncidencia, 0m));
                }
                if (MR.Valor_Servico_Isencao > 0) 
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "IS1", MR.Valor_Servico_Isencao, 0m));
                }
                if (MR.Valor_Servico_Cancelamentos > 0)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "Can-S", MR.Valor_Servico_Cancelamentos, 0m));
                }
                if (MR.Valor_Servico_Descontos > 0)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "DS", MR.Valor_Servico_Descontos, 0m));
                }
                if (MR.Valor_Servico_Acrescimos > 0)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "AS", MR.Valor_Servico_Acrescimos, 0m));
                }
                if (MR.Valor_OPNF > 0)
                {
                    linhas.Append(this.Registro_R03_Aux(model, ecf, MR, "OPNF", MR.Valor_OPNF, 0m));
                }

                // Reflection picks every Mapa_Resumo property whose name has exactly three
                // characters; their last two characters must be digits or Convert.ToInt16 throws.
                // Their number n selects character n−1 of MapaBits_AliquotasISS: "0" gives T,
                // anything else gives S.
                foreach (var prop in MR.GetType().GetProperties().Where(a => a.Name.Length == 3)) 
                {
                    var idEcf = Convert.ToInt16(prop.Name.Substring(1, 2)).ToString().PadLeft(2, '0');
                    var valor = ecf.MapaBits_AliquotasISS.Substring(Convert.ToInt16(idEcf) - 1, 1) == "0" ? "T" : "S";

                    if (Convert.ToDecimal(prop.GetValue(MR, null)) > 0)
                    { 
                        // Totalizer code: n padded to 2 digits, then T or S, then n right-padded
                        // with zeros to 4, so n = 5 with bit 0 gives 05T0500. n itself is passed
                        // as the rate, so Registro_R03_Aux takes n percent of each total.
                        linhas.Append(this.Registro_R03_Aux(model, ecf, MR, idEcf.ToString().PadLeft(2, '0') + valor + idEcf.ToString().PadRight(4,'0'), Convert.ToDecimal(prop.GetValue(MR, null)), Convert.ToDecimal(idEcf)));
                    }
                }
            }

            // Every Aux line ends with AppendLine, so the last two characters, the line break, are
            // cut.
            return string.IsNullOrEmpty(linhas.ToString()) ? string.Empty : linhas.ToString().Substring(0, linhas.ToString().Length - 2);
        }

        /// <summary>
        /// Writes the R03 lines for one totalizer, one line per CFOP, and counts one register per
        /// call however many lines result.
        /// </summary>
        private string Registro_R03_Aux(DBModel model, Impressoras_Fiscais ecf, Mapa_Resumo MR, string Totalizador , decimal Valor, decimal Aliquota)
        {
            var linhas = new StringBuilder();
            var itensPorCfop = new List<objR03>();

            if (Valor > 0)
            {
                CountRegisters++;
            }

            // Totalizers starting with A, D, C or O (AT, AS, DT, DS, Can-T, Can-S, OPNF) are not
            // split by sale: they give one line with CFOP 0000 and zero totals, while the
            // totalizer value still fills its own field.
            if (Totalizador.StartsWith("A") || Totalizador.StartsWith("D") || Totalizador.StartsWith("C") || Totalizador.StartsWith("O"))
            {
                itensPorCfop.Add(new objR03
                {
                    CFOP = "0000",
                    Acrescimo = 0,
                    Desconto = 0,
                    Valor_Venda = 0
                });
            }
            else
            {
                // Other totalizers are split by the CFOP of the non-reversed sales on this ECF
                // whose coupon number lies between COO_Inicial and COO_Final and whose
                // TotalizadorParcial equals the code; if none match, no line is written.
                foreach (var item in model.Movimentações_em_Vendas.Where(a => a.Número_Cupom_Fiscal >= MR.COO_Inicial && a.Número_Cupom_Fiscal <= MR.COO_Final && a.IsEstornado == false && a.TotalizadorParcial == Totalizador && a.Código_ECF == MR.Código_ECF).ToList())
                {
                    model.Entry(item).Reload();
                    
                    var CFOP = string.Empty;

                    // The item's own S010_ID wins; otherwise the nominal coupon decides. No
                    // coupon: the product's in-state CFOP. Coupon with UF but no CFOP: in-state if
                    // its UF equals the company UF, else out-of-state, falling back to 5102 or
                    // 6102. Coupon without UF: in-state or 5102. Otherwise the coupon's CFOP. Dots
                    // are removed, so 5.102 becomes 5102.
                    if (item.S010_ID == null)
                    {
                        var cupom = model.T006_CupomNominalPorMovimento.FirstOrDefault(a => a.IDVenda == item.Código_Venda);
                        var produtoComercializado = model.R001_ProdutosComercializados_CFOP.Where(a => a.IDProduto == item.IDProduto);

                        if (cupom == null)
                        {
                            CFOP = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == true).S010_ID.Replace(".", string.Empty);
                        }
                        else if (cupom.S010_ID == null && !string.IsNullOrEmpty(cupom.T006_UF))
                        {
                            var IsDentroUF = cupom.T006_UF == model.Empresa.FirstOrDefault().UF;
                            var cfopProduto = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == IsDentroUF);
                            CFOP = cfopProduto == null ? (IsDentroUF ? "5102" : "6102") : cfopProduto.S010_ID.Replace(".", string.Empty);
                        }
                        else if (string.IsNullOrEmpty(cupom.T006_UF))
                        {
                            var cfopProduto = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == true);
                            CFOP = cfopProduto == null ? "5102" : cfopProduto.S010_ID.Replace(".", string.Empty);
                        }
                        else
                        {
                            CFOP = cupom.S010_ID.Replace(".", string.Empty);
                        }
                    }
                    else
                    {
                        CFOP = item.S010_ID.Replace(".", string.Empty);
                    }

                    itensPorCfop.Add(new objR03
                    {
                        CFOP = CFOP,
                        Acrescimo = item.Valor_Acrescimo.Value,
                        Desconto = item.Valor_Desconto.Value,
                        Valor_Venda = item.Valor_Venda.Value
                    });
                }
            }

            // Per CFOP group, total = Σ(Valor_Venda + Acrescimo − Desconto) and tax = total ×
            // Aliquota / 100. Sales of 10.00 and 5.50 with a 0.50 discount at rate 5 give 15.00,
            // written 0000000001500, and 0.75, written 0000000000075.
            foreach (var item in itensPorCfop.GroupBy(a => a.CFOP))
            {
                var valorTotal = (decimal)itensPorCfop.Where(a => a.CFOP == item.Key).Sum(a => a.Valor_Venda + a.Acrescimo - a.Desconto);
                var valorTotalAliquota = valorTotal * (Aliquota / 100);

                linhas.Append("R03");
                linhas.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));
                linhas.Append(ecf.MFAdicional.PadRight(1));
                linhas.Append(ecf.Modelo.PadRight(20));
                {
                    var CCF = Convert.ToInt64(ecf.NumeroUsuario);
                    linhas.Append(CCF.ToString().PadLeft(2, '0'));
                    linhas.Append(MR.Contador_Reduções.ToString().PadLeft(6, '0'));
                    linhas.Append(Totalizador.PadRight(7));
                    // The totalizer's own value is repeated on every CFOP line of the same call.
                    linhas.Append((Valor * 100).ToString("0.##").PadLeft(13, '0'));
                    linhas.Append(item.Key);
                    linhas.Append((valorTotal * 100).ToString("0.##").PadLeft(13, '0'));
                    linhas.AppendLine((valorTotalAliquota * 100).ToString("0.##").PadLeft(13, '0'));
                }
            }

            return linhas.ToString();
        }

        /// <summary>
        /// Writes one R04 line per coupon, then the R05 item lines and R07 payment lines of all
        /// those coupons as two blocks after it. Returns the sale item keys gathered by
        /// Registro_R05 and passes the cancellation keys out through IdsMovCanc.
        /// </summary>
        private string Registro_R04(DBModel model, Impressoras_Fiscais ecf, string path, ref string IdsMovCanc)
        {
            const double conversao = 100;

            // Coupon keys are the distinct (ECF, CCF, COO) of unstamped ECF sales with a non-zero
            // coupon number, united with those of unstamped cancellations. Take applies to each
            // side before the union, so up to twice TakeMax coupons per run, deduplicated and
            // ordered by COO.
            var cooEcf = model.Movimentações_em_Vendas.Where(a => a.Código_ECF == ecf.Código 
                && a.Número_Cupom_Fiscal != 0 && a.ECF == true && a.SynchExport_Stamp == null)
                .OrderBy(o => o.Código)
                .GroupBy(b => new { ECF = b.Código_ECF.Value, CCF = b.CCF.Value, COO = b.Número_Cupom_Fiscal.Value })
                .Select(b => new { ECF = b.Key.ECF, CCF = b.Key.CCF, COO = b.Key.COO }).Take(IExportSankhya.TakeMax)
                .Union(model.Movimentacoes_CancelamentosNaECF.Where(a => a.IDECF == ecf.Código && a.COO != 0 && a.SynchExport_Stamp == null)
                .OrderBy(o => o.IDCancelamentoECF)
                .GroupBy(b => new { ECF = b.IDECF, CCF = b.CCF, COO = b.COO })
                .Select(b => new { ECF = b.Key.ECF, CCF = b.Key.CCF, COO = b.Key.COO }).Take(IExportSankhya.TakeMax))
                .GroupBy(b => new { ECF = b.ECF, CCF = b.CCF, COO = b.COO })
                .Select(s => new { ECF = s.Key.ECF, CCF = s.Key.CCF, COO = s.Key.COO })
                .OrderBy(o => new { o.COO });

            string ret_ids = string.Empty;

            var ret_ids_est = new List<string>();
            var ret_ids_canc = new List<string>();

            if (cooEcf.Any())
            {
                foreach (var itemCOO in cooEcf)
                {
                    #region PRENCHIMENTO MC

                    var objMovCoo = new objR04();
                    var linha = new StringBuilder();

                    // All sale items of the coupon on this ECF are loaded, stamped or not, so the
                    // totals cover the whole coupon.
                    var vendasDoCupom = model.Movimentações_em_Vendas.Where(a => a.Código_ECF == ecf.Código && a.ECF == true && a.Número_Cupom_Fiscal == itemCOO.COO).ToList();

                    if (vendasDoCupom.Count() > 0)
                    {
                        var itemVenda = new Movimentações_em_Vendas();
                        Movimentações mov = null;

                        // Header data comes from the first item that names an employee, else from
                        // the first item.
                        if (vendasDoCupom.Count(a => !string.IsNullOrEmpty(a.Funcionário)) > 0)
                        {
                            itemVenda = vendasDoCupom.FirstOrDefault(a => !string.IsNullOrEmpty(a.Funcionário));
                        }
                        else
                        {
                            itemVenda = vendasDoCupom.FirstOrDefault();
                        }

                        if (itemVenda != null)
                        {
                            model.Entry(itemVenda).Reload();
                        }

                        // The coupon counts as reversed only when every item is reversed: 3 items
                        // with 2 reversed give N.
                        var isEstornado = vendasDoCupom.Count == vendasDoCupom.Count(a => a.IsEstornado);

                        // For a reversed item, shift and opening date can fall back to the cash
                        // movement linked from the cancellation record.
                        if (itemVenda.IsEstornado)
                        {
                            var idCaixa = model.Movimentacoes_CancelamentosNaECF.FirstOrDefault(a => a.COO == itemVenda.Número_Cupom_Fiscal && a.IDECF == ecf.Código);

                            if (idCaixa != null && idCaixa.IDCaixa != null)
                            {
                                mov = model.Movimentações.FirstOrDefault(a => a.Código == idCaixa.IDCaixa);
                            }
                        }

                        objMovCoo.Data = itemVenda.Data_ECF;
                        objMovCoo.CPF_CNPJ = itemVenda.CPF_CNPJ;
                        objMovCoo.Cliente = string.IsNullOrEmpty(itemVenda.Cliente) ? string.Empty : itemVenda.Cliente;
                        objMovCoo.Funcionario = string.IsNullOrEmpty(itemVenda.Funcionário) ? string.Empty : itemVenda.Funcionário;
                        // Shift: the item's Caixa, else that fallback movement's, else empty; the
                        // opening date follows the same order.
                        objMovCoo.Turno = itemVenda.Caixa == null ? (mov == null ? string.Empty : mov.Caixa) : itemVenda.Caixa;
                        objMovCoo.DataAbertura = itemVenda.Data_Abertura != null ? itemVenda.Data_Abertura.Value.ToString("yyyyMMdd") : (mov != null ? mov.Data_Abertura.Value.ToString("yyyyMMdd") : string.Empty);
                        objMovCoo.NomeDoCliente = string.IsNullOrEmpty(itemVenda.NomeDoCliente) ? string.Empty : itemVenda.NomeDoCliente;
                        objMovCoo.IDVenda = itemVenda.Código_Venda.Value;
                        // Sums skip items cancelled before totalization. SubTotal applies only
                        // item-level discounts and surcharges; the subtotal-level ones are the
                        // coupon amounts minus the item-level ones. Valor_Venda 100 with
                        // Valor_Desconto 5, 2 of it on the item, gives SubTotal 98,
                        // DescontoSobreSubTotal 3 and Valor_Liquido 95.
                        objMovCoo.SubTotal = vendasDoCupom.Where(a => !a.IsCanceladoAntesDeTotalizado).Sum(c => ((c.Valor_Venda.Value - c.ValorDescontoNoItem.Value) +  c.ValorAcrescimoNoItem.Value));
                        objMovCoo.DescontoSobreSubTotal = vendasDoCupom.Where(a => !a.IsCanceladoAntesDeTotalizado).Sum(c => (c.Valor_Desconto.Value - c.ValorDescontoNoItem.Value));
                        objMovCoo.AcrescimoSobreSubTotal = vendasDoCupom.Where(a => !a.IsCanceladoAntesDeTotalizado).Sum(c => (c.Valor_Acrescimo.Value - c.ValorAcrescimoNoItem.Value));
                        objMovCoo.Valor_Liquido = vendasDoCupom.Where(a => !a.IsCanceladoAntesDeTotalizado).Sum(c => (c.Valor_Venda.Value - c.Valor_Desconto.Value + c.Valor_Acrescimo.Value));
                        objMovCoo.IsEstornado = isEstornado;
                    }
                    else
                    {
                        // A coupon with no sale items comes from the cancellation side of the
                        // union, so a matching cancellation record exists; it supplies the date,
                        // and the amounts are zero.
                        var dados_cancelamento = model.Movimentacoes_CancelamentosNaECF.FirstOrDefault(a => a.COO == itemCOO.COO && a.IDECF == ecf.Código);

                        objMovCoo.Data = dados_cancelamento.DataHora_Movimento;
                        objMovCoo.CPF_CNPJ = string.Empty;                                                              //nao saberemos qual
                        objMovCoo.Cliente = string.Empty;                                                               //nao saberemos qual
                        objMovCoo.Funcionario = string.Empty;                                                           //nao saberemos qual
                        // Shift and opening date come from the cash movement linked by IDCaixa, or
                        // stay empty without one.
                        objMovCoo.Turno = dados_cancelamento.IDCaixa != null ? model.Movimentações.FirstOrDefault(a => a.Código == dados_cancelamento.IDCaixa).Caixa : string.Empty;
                        objMovCoo.DataAbertura = dados_cancelamento.IDCaixa != null ? model.Movimentações.FirstOrDefault(a => a.Código == dados_cancelamento.IDCaixa).Data_Abertura.Value.ToString("yyyyMMdd") : string.Empty;
                        objMovCoo.NomeDoCliente = string.Empty;                                                         //nao saberemos qual
                        objMovCoo.IDVenda = 0;
                        objMovCoo.SubTotal = 0;
                        objMovCoo.DescontoSobreSubTotal = 0;
                        objMovCoo.AcrescimoSobreSubTotal = 0;
                        objMovCoo.Valor_Liquido = 0;
                        objMovCoo.IsEstornado = true;                                                                   //SEMPRE VAI entrar aqui no cancelamento
                    }

                    // Net adjustment = subtotal surcharge − subtotal discount. At 0 or below, its
                    // absolute value goes to field 10 and field 16 is D; above 0, it goes to field
                    // 11 with A. A discount of 3.00 and surcharge of 0.50 give −2.50, so field 10
                    // is 0000000000250 and field 11 is zeros.
                    var desconto = objMovCoo.AcrescimoSobreSubTotal - objMovCoo.DescontoSobreSubTotal;
                    var Reg8 = string.Empty;
                    var Reg9 = string.Empty;
                    // Plate and mileage come from the sale's nominal coupon; a coupon known only
                    // from a cancellation has IDVenda 0 and is looked up with that value.
                    var T006 = model.T006_CupomNominalPorMovimento.FirstOrDefault(a => a.IDVenda == objMovCoo.IDVenda);

                    if (T006 != null)
                    {
                        // A null plate becomes a single space, which PadLeft later widens to 8
                        // spaces.
                        Reg8 = T006.T006_Placa == null ? " " : T006.T006_Placa;
                        Reg9 = string.IsNullOrEmpty(T006.T006_KM.ToString()) ? string.Empty : T006.T006_KM.ToString();
                        
                    }

                    var Nome = objMovCoo.NomeDoCliente;

                    // The customer name is cut to 40 characters to fit field 17.
                    if (objMovCoo.NomeDoCliente.Length > 40)
                    {
                        Nome = objMovCoo.NomeDoCliente.Substring(0, 40);
                    }

                    #endregion

                    #region Gerar Registro 04
                    linha.Append("R04");                                                                  //01
                    linha.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));            //02
                    linha.Append(ecf.MFAdicional.PadRight(1));                                            //03
                    linha.Append(ecf.Modelo.PadRight(20));                                                //04
                    {
                        var CCF = Convert.ToInt64(ecf.NumeroUsuario);

                        linha.Append(CCF.ToString().PadLeft(2, '0'));                                     //05
                        linha.Append(itemCOO.CCF.ToString().PadLeft(6, '0'));                             //06
                        linha.Append(itemCOO.COO.ToString().PadLeft(6, '0'));                             //07
                        linha.Append(objMovCoo.Data.ToString("yyyyMMdd").PadRight(8));                    //08
                        linha.Append((objMovCoo.SubTotal * conversao).ToString("0.##").PadLeft(14, '0')); //09
                        linha.Append((((desconto <= 0) ? Math.Abs(desconto) : 0) * conversao).ToString("0.##").PadLeft(13, '0')); //10
                        linha.Append("V");
                        linha.Append((((desconto > 0) ? desconto : 0) * conversao).ToString("0.##").PadLeft(13, '0')); //11
                        linha.Append("V");
                        linha.Append((objMovCoo.Valor_Liquido * conversao).ToString("0.##").PadLeft(14, '0')); //13
                        linha.Append(objMovCoo.IsEstornado ? "S" : "N");                                  //14
                        linha.Append("0".PadRight(13, '0')); //15
                        linha.Append((desconto <= 0) ? "D" : "A");                                        //16
                        linha.Append(Nome.PadRight(40));                                                  //17
                        // CPF or CNPJ is stripped of separators and left-padded to 14 with zeros;
                        // an empty value becomes 14 zeros.
                        linha.Append((string.IsNullOrEmpty(objMovCoo.CPF_CNPJ) ? string.Empty : objMovCoo.CPF_CNPJ.RemoveIlegalChars()).PadLeft(14, '0'));
                                                                                                                  //18
                        linha.Append(Reg8.PadLeft(8));                                                    //19
                        linha.Append(Reg9.PadLeft(9, '0'));                                               //20
                        linha.Append(objMovCoo.Cliente.PadLeft(6, '0'));                                  //21
                        linha.Append(objMovCoo.Funcionario.PadLeft(6, '0'));                              //22
                        linha.Append(objMovCoo.Turno.PadRight(3));                                        //23
                        linha.Append(objMovCoo.DataAbertura.PadRight(8));                                 //24
                    }

                    // R05 and R07 text is built per coupon but written after all R04 lines;
                    // Registro_R05 also adds keys to ret_ids and IdsMovCanc through ref.
                    ret_ids_est.Add(this.Registro_R05(model, ecf, itemCOO.COO, ref ret_ids, ref IdsMovCanc));
                    ret_ids_canc.Add(this.Registro_R07(model, ecf, itemCOO.COO));

                    using (StreamWriter sw = new StreamWriter(path, true))
                    {
                        sw.WriteLine(linha.ToString());
                    }
                    #endregion

                    CountRegisters++;
                }

                foreach(var value in ret_ids_est)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        using (StreamWriter sw = new StreamWriter(path, true))
                        {
                            sw.WriteLine(value);
                        }
                    }
                }

                foreach (var value in ret_ids_canc)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        using (StreamWriter sw = new StreamWriter(path, true))
                        {
                            sw.WriteLine(value);
                        }
                    }
                }
            }

            return ret_ids;
        }

        /// <summary>
        /// Builds one R05 line per ECF item of the coupon, ordered by item number, and adds each
        /// item's Código to idCf. For each reversed item it also adds the coupon's cancellation
        /// record keys to idCfCanc, so keys can repeat; each repeat only sets the same stamp again.
        /// </summary>
        private string Registro_R05(DBModel model, Impressoras_Fiscais ecf, int COO, ref string idCf, ref string idCfCanc)
        {
            const double conversao = 100;

            var ret_ids = new StringBuilder();
            var ret_ids_canc = new StringBuilder();
            var linhas = new StringBuilder(); 

            var itemsEcfs = model.Movimentações_em_Vendas.Where(a => a.Código_ECF == ecf.Código && a.ECF == true && a.Número_Cupom_Fiscal == COO).OrderBy(b => b.Código_Ítem).ToList();

            if (itemsEcfs.Any())
            {
                foreach (var item in itemsEcfs)
                {
                    model.Entry(item).Reload();
                    string CFOP = string.Empty;

                    #region Preenche CFOP

                    // CFOP is resolved as in Registro_R03_Aux, except that the UF tests here check
                    // for null rather than empty and a coupon without UF has no 5102 fallback.
                    if (item.S010_ID == null)
                    {
                        var cupom = model.T006_CupomNominalPorMovimento.FirstOrDefault(a => a.IDVenda == item.Código_Venda);
                        var produtoComercializado = model.R001_ProdutosComercializados_CFOP.Where(a => a.IDProduto == item.IDProduto);

                        if (cupom == null)
                        {
                            CFOP = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == true).S010_ID.Replace(".", string.Empty);
                        }
                        else if (cupom.S010_ID == null && cupom.T006_UF != null)
                        {
                            var IsDentroUF = cupom.T006_UF == model.Empresa.FirstOrDefault().UF;
                            var cfopProduto = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == IsDentroUF);
                            CFOP = cfopProduto == null ? (IsDentroUF ? "5102" : "6102") : cfopProduto.S010_ID.Replace(".", string.Empty);
                        }
                        else if (cupom.T006_UF == null)
                        {
                            CFOP = produtoComercializado.FirstOrDefault(a => a.R001_IsDentroUF == true).S010_ID.Replace(".", string.Empty);
                        }
                        else 
                        {
                            CFOP = cupom.S010_ID.Replace(".", string.Empty);
                        }
                    }
                    else
                    {
                        CFOP = item.S010_ID.Replace(".", string.Empty);
                    }

                    #endregion

                    // Decimal places are read from the text of Qtde by finding the comma, so they
                    // depend on the current culture. "12,5" gives 4 − 3 = 1 and "12,345" gives 3.
                    // With no comma, IndexOf is −1, so the whole length counts: "40" gives 2. The
                    // result is capped at 3.
                    var intPointQtde = 0;
                    var indexPointQtde = item.Qtde.Value.ToString().IndexOf(',', 0) + 1;
                    intPointQtde = item.Qtde.Value.ToString().Length - indexPointQtde;
                    intPointQtde = intPointQtde > 3 ? 3 : intPointQtde;

                    var intPoint = 0; 
                    var indexPoint = item.Valor_Unitario.ToString().IndexOf(',', 0) + 1;
                    intPoint = item.Valor_Unitario.ToString().Length - indexPoint;
                    intPoint = intPoint > 3 ? 3 : intPoint;

                    #region Registro 05
                    linhas.Append("R05");
                    linhas.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));
                    linhas.Append(ecf.MFAdicional.PadRight(1));
                    linhas.Append(ecf.Modelo.PadRight(20));
                    {
                        var CCF = Convert.ToInt64(ecf.NumeroUsuario);

                        linhas.Append(CCF.ToString().PadLeft(2, '0'));
                        linhas.Append(item.Número_Cupom_Fiscal.ToString().PadLeft(6, '0'));
                        linhas.Append(item.CCF.ToString().PadLeft(6, '0'));
                        linhas.Append(item.Código_Ítem.ToString().PadLeft(3, '0'));
                        linhas.Append(item.IDProduto.ToString().PadLeft(14, '0'));
                        linhas.Append(item.Descrição.ToString().PadRight(100));
                        // Scaled by 100 when exactly 2 places were counted, else by 1000: "40"
                        // gives 4000, "12,5" gives 12500, "12,345" gives 12345. Unit price follows
                        // the same rule with intPoint, and both counts are written as fields
                        // further on.
                        linhas.Append((item.Qtde.Value * (intPointQtde == 2 ? 100 : 1000)).ToString("0.##").PadLeft(7, '0'));
                        linhas.Append(item.Unidade.PadRight(3));
                        linhas.Append((item.Valor_Unitario * (intPoint == 2 ? 100 : 1000)).ToString("0.##").PadLeft(8, '0'));
                        linhas.Append(((item.ValorDescontoNoItem == null ? 0 : item.ValorDescontoNoItem.Value) * conversao).ToString("0.##").PadLeft(8, '0'));
                        linhas.Append(((item.ValorAcrescimoNoItem == null ? 0 : item.ValorAcrescimoNoItem.Value) * conversao).ToString("0.##").PadLeft(8, '0'));
                        // Item total in cents: Valor_Venda − item discount + item surcharge.
                        linhas.Append(((item.Valor_Venda.Value - item.ValorDescontoNoItem.Value + item.ValorAcrescimoNoItem.Value) * conversao).ToString("0.##").PadLeft(14, '0'));
                        linhas.Append(item.TotalizadorParcial.PadRight(7));
                        linhas.Append(item.IsEstornado ? "S" : "N");
                        linhas.Append("0".PadLeft(7, '0'));
                        linhas.Append("0".PadLeft(13, '0'));
                        linhas.Append("0".PadLeft(13, '0'));
                        linhas.Append(item.IAT.PadRight(1));
                        linhas.Append(item.IPPT.PadRight(1));
                        linhas.Append(intPointQtde.ToString().PadLeft(1));
                        linhas.Append(intPoint.ToString().PadLeft(1));
                        linhas.Append(item.CST_ICMS);
                        // Rates are written as hundredths in 4 digits (18 becomes 1800) and
                        // amounts in cents in 11 digits.
                        linhas.Append((item.Alíquota.Value * 100).ToString("0.##").PadLeft(4, '0'));
                        linhas.Append(((item.BaseDeCalculo_ICMS == null ? 0 : item.BaseDeCalculo_ICMS.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        linhas.Append(((item.Valor_ICMS == null ? 0 : item.Valor_ICMS.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        linhas.Append(((item.BaseDeCalculo_ICMS_ST == null ? 0 : item.BaseDeCalculo_ICMS_ST.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        linhas.Append(((item.Valor_ICMS_ST == null ? 0 : item.Valor_ICMS_ST.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        linhas.Append(((item.Aliquota_IPI == null ? 0 : item.Aliquota_IPI.Value) * conversao).ToString("0.##").PadLeft(4, '0'));
                        linhas.Append(((item.BC_IPI == null ? 0 : item.BC_IPI.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        linhas.Append(((item.Valor_IPI == null ? 0 : item.Valor_IPI.Value) * 100).ToString("0.##").PadLeft(11, '0'));
                        // Each item line ends with AppendLine; the final line break is cut before
                        // the text is returned.
                        linhas.AppendLine((CFOP).PadLeft(4, '0'));
                        #endregion

                        if (item.IsEstornado)
                        {
                            foreach (var regC in model.Movimentacoes_CancelamentosNaECF.Where(a => a.COO == item.Número_Cupom_Fiscal && a.IDECF == ecf.Código))
                            {
                                ret_ids_canc.AppendFormat("{0}{1}", regC.IDCancelamentoECF, Base.ConstDelSynch);
                            }
                        }

                        ret_ids.AppendFormat("{0}{1}", item.Código, Base.ConstDelSynch);
                        CountRegisters++;
                    }
                }
            }

            idCf += ret_ids.ToString();
            idCfCanc += ret_ids_canc.ToString();

            return string.IsNullOrEmpty(linhas.ToString()) ? string.Empty : linhas.ToString().Substring(0, linhas.ToString().Length - 2);
        }

        private string Registro_R06(DBModel model, Impressoras_Fiscais ecf, ref string id)
        {
            var ret_ids = new StringBuilder();
            var linhas = new StringBuilder();

            return linhas.ToString();
        }

        /// <summary>
        /// Builds R07 payment lines for one coupon. Each payment entry of this ECF and COO, ordered
        /// by T001_ID, is expanded into detail rows according to its payment form; each detail row
        /// gives one line and one counted register.
        /// </summary>
        private string Registro_R07(DBModel model, Impressoras_Fiscais ecf, int COO)
        {
            var linhas = new StringBuilder();

            var listItensMovCaixa = model.T001_MeiosDePagtoUtilizadosNaECF.Where(a => a.IDECF == ecf.Código && a.T001_COO == COO).OrderBy(o => o.T001_ID).ToList();

            if (listItensMovCaixa.Any())
            {
                foreach (var item in listItensMovCaixa)
                {
                    model.Entry(item).Reload();

                    var moveMeioPagto = model.T006_CupomNominalPorMovimento.FirstOrDefault(a => a.IDVenda == item.IDVenda);
                    var listDadosChequeMeioPgato = new List<objR07>();

                    // Forms are matched by substring in this order: Cartao, Cheque, Vale Frete,
                    // anything else. For cards there is one row per card movement of the sale,
                    // joined with its card record for name and code. Values come from those
                    // movements, so a card entry with no movement writes no line.
                    if (item.T001_FormaPagto.Contains("Cartao"))
                    {
                        foreach (var itemG in model.Movimentações_em_Cartões_de_Crédito
                            .Join(model.Cartões_de_Crédito, C => C.Cartão, M => M.Código, (C, M) => new { C, M.Descrição, M.Código })
                            .Where(a => a.C.Código_Venda == item.IDVenda).ToList())
                        {
                            listDadosChequeMeioPgato.Add(new objR07
                            {
                                Chc_CMC7 = string.Empty,
                                Chc_Emitente = string.Empty,
                                Chc_Banco = string.Empty,
                                Chc_Agencia = string.Empty,
                                Chc_Conta = string.Empty,
                                Chc_Numero = string.Empty,
                                Chc_CPFCNPJ = string.Empty,
                                CC_Rede = itemG.Descrição,
                                CC_ID = itemG.Código.ToString(),
                                CC_QtdeParc = itemG.C.NumParcela,
                                DataVecto = itemG.C.Data_Movimento.Value,
                                Valor = itemG.C.Valor.Value,
                            });
                        }
                    }
                    else if (item.T001_FormaPagto.Contains("Cheque"))
                    {
                        // Cheques of the sale are joined to the accumulated cheque table by
                        // CPF_CGC to get the issuer name; several accumulated rows with the same
                        // CPF_CGC give one line each.
                        foreach (var itemG in model.Movimentações_em_Cheques
                            .Join(model.Movimentações_em_Cheques___Acumulado, C => C.CPF_CGC, M => M.CPF_CGC, (C, M) => new { C, M.Nome })
                            .Where(a => a.C.Código_Venda == item.IDVenda).ToList())
                        {
                            listDadosChequeMeioPgato.Add(new objR07
                            {
                                CC_Rede = string.Empty,
                                CC_ID = string.Empty,
                                CC_QtdeParc = 0,
                                DataVecto = itemG.C.Data_Vencimento.Value,
                                Chc_CMC7 = string.IsNullOrEmpty(itemG.C.CMC7) ? string.Empty : itemG.C.CMC7.RemoveIlegalChars(),
                                Chc_Numero = itemG.C.Número_Cheque.RemoveIlegalChars(),
                                Chc_Agencia = itemG.C.Agência.RemoveIlegalChars(),
                                Chc_Conta = itemG.C.Conta_Corrente.RemoveIlegalChars(),
                                Chc_Emitente = itemG.Nome.RemoveIlegalChars(),
                                Chc_Banco = itemG.C.Banco.RemoveIlegalChars(),
                                Chc_CPFCNPJ = itemG.C.CPF_CGC.RemoveIlegalChars(),
                                Valor = itemG.C.Valor.Value,
                            });
                        }
                    }
                    else if (item.T001_FormaPagto.Contains("Vale Frete"))
                    {
                        // One row per receivable of the sale, with its due date and value.
                        foreach (var itemG in model.Contas_a_Receber.Where(a => a.Código_Venda == item.IDVenda).ToList())
                        {
                            listDadosChequeMeioPgato.Add(new objR07
                            {
                                CC_Rede = string.Empty,
                                CC_ID = string.Empty,
                                CC_QtdeParc = 0,
                                Chc_CMC7 = string.Empty,
                                Chc_Emitente = string.Empty,
                                Chc_Banco = string.Empty,
                                Chc_Agencia = string.Empty,
                                Chc_Conta = string.Empty,
                                Chc_Numero = string.Empty,
                                Chc_CPFCNPJ = string.Empty,
                                DataVecto = itemG.Data_Vencimento.Value,
                                Valor = itemG.Valor.Value,
                            });
                        }
                    }
                    else
                    {
                        // Any other form gives a single row built from the payment entry itself.
                        listDadosChequeMeioPgato.Add(new objR07
                        {
                            CC_Rede = string.Empty,
                            CC_ID = string.Empty,
                            CC_QtdeParc = 0,
                            Chc_CMC7 = string.Empty,
                            Chc_Emitente = string.Empty,
                            Chc_Banco = string.Empty,
                            Chc_Agencia = string.Empty,
                            Chc_Conta = string.Empty,
                            Chc_Numero = string.Empty,
                            DataVecto = item.T001_DataMovimento,
                            Chc_CPFCNPJ = string.Empty,
                            Valor = item.T001_Valor,
                        });
                    }

                    foreach (var dadosChequeMeioPgato in listDadosChequeMeioPgato)
                    {
                        linhas.Append("R07");                                                             //01
                        linhas.Append(TsCripto.DesencriptarECF(ecf.Número_Série_ECF).PadRight(20));       //02
                        linhas.Append(ecf.MFAdicional.PadRight(1));                                       //03
                        linhas.Append(ecf.Modelo.PadRight(20));                                           //04
                        {
                            var CCF = Convert.ToInt64(ecf.NumeroUsuario);

                            linhas.Append(CCF.ToString().PadLeft(2, '0'));                                                //05
                            linhas.Append(item.T001_COO.ToString().PadLeft(6, '0'));                                      //06
                            // CCF goes in field 7 only for denominations RV, RG and CC, and GNF in
                            // field 8 only for CN; otherwise the field is 0.
                            linhas.Append(((item.T001_Denominacao == "RV" || item.T001_Denominacao == "RG" || item.T001_Denominacao == "CC") ? item.T001_CCF : 0).ToString().PadLeft(6, '0')); //07
                            linhas.Append(((item.T001_Denominacao == "CN") ? item.T001_GNF : 0).ToString().PadLeft(6, '0'));//08
                            linhas.Append(item.T001_FormaPagto.PadRight(15));                                 //09
                            linhas.Append((dadosChequeMeioPgato.Valor * 100).ToString("0.##").PadLeft(13, '0'));                   //10
                            linhas.Append(item.T001_IsEstornado ? "S" : "N");                                 //11
                            // For reversed entries the value is repeated in field 12 as the
                            // cancelled amount.
                            linhas.Append(((item.T001_IsEstornado ? dadosChequeMeioPgato.Valor * 100 : 0)).ToString("0.##").PadLeft(13, '0'));//12
                            linhas.Append(dadosChequeMeioPgato.CC_Rede.PadRight(30));                         //13
                            linhas.Append(dadosChequeMeioPgato.CC_ID.PadLeft(6, '0'));                        //14
                            linhas.Append(dadosChequeMeioPgato.CC_QtdeParc.ToString());                       //15
                            linhas.Append((dadosChequeMeioPgato.DataVecto).ToString("yyyyMMdd").PadRight(8)); //16
                            linhas.Append(dadosChequeMeioPgato.Chc_CMC7.PadRight(40));                        //17
                            linhas.Append(dadosChequeMeioPgato.Chc_CPFCNPJ.PadRight(14));                     //18
                            linhas.Append(dadosChequeMeioPgato.Chc_Emitente.PadRight(60));                    //19
                            linhas.Append(dadosChequeMeioPgato.Chc_Banco.PadLeft(6, '0'));                    //20
                            linhas.Append(dadosChequeMeioPgato.Chc_Agencia.PadLeft(6, '0'));                  //21
                            linhas.Append(dadosChequeMeioPgato.Chc_Conta.PadLeft(15, '0'));                   //22
                            linhas.AppendLine(dadosChequeMeioPgato.Chc_Numero.PadLeft(6, '0'));               //23

                            CountRegisters++;
                        }
                    }
                }
            }

            return string.IsNullOrEmpty(linhas.ToString()) ? string.Empty : linhas.ToString().Substring(0, linhas.ToString().Length - 2);
        }

        /// <summary>
        /// Writes the stored XML of up to TakeMax unstamped notes whose return record has model 55,
        /// one file per joined row named NFe_&lt;access key&gt;_&lt;timestamp&gt;.xml, and returns
        /// the note Codigo values. A note with several such return rows appears once per row.
        /// </summary>
        private string Registro_NFe(DBModel model, string sPath)
        {
            var ret_ids = new StringBuilder();

            var nFList = model.NotasFiscais_Movimentos.Join(model.T009_Nfe_Retornos, nf => nf.Codigo, t => t.T009_IDNF, (nf, t) => new { nf, t })
                .Where(a => a.t.T009_Modelo == "55" && a.nf.SynchExport_Stamp == null).Take(IExportSankhya.TakeMax).ToList();

            if (nFList.Any())
            {
                // The folder is created only when notes exist, so a step with no notes leaves no
                // folder for Export to scan.
                Resources.CreatePath(sPath, false);

                foreach (var nF in nFList) 
                {
                    model.Entry(nF.nf).Reload();

                    using (StreamWriter sw = new StreamWriter(Path.Combine(sPath, string.Format(@"{0}{1}_{2}.xml", "NFe_", nF.t.T009_ChaveAcesso, DateTime.Now.ToString("ddMMyyyy_HHmmss")))))
                    {
                        sw.WriteLine(nF.t.T009_XML);
                    }

                    CountRegisters++;

                    ret_ids.AppendFormat("{0}{1}", nF.nf.Codigo, Base.ConstDelSynch);
                }
            }

            return ret_ids.ToString();
        }

        /// <summary>
        /// Same as Registro_NFe, but for return records with model 65 and the file prefix NFCe_.
        /// </summary>
        private string Registro_NFCe(DBModel model, string sPath)
        {
            var ret_ids = new StringBuilder();

            var nFCeList = model.NotasFiscais_Movimentos.Join(model.T009_Nfe_Retornos, nf => nf.Codigo, t => t.T009_IDNF, (nf, t) => new { nf, t })
                .Where(a => a.t.T009_Modelo == "65" && a.nf.SynchExport_Stamp == null).Take(IExportSankhya.TakeMax).ToList();

            if (nFCeList.Any())
            {
                Resources.CreatePath(sPath, false);

                foreach (var nF in nFCeList)
                {
                    model.Entry(nF.nf).Reload();

                    using (StreamWriter sw = new StreamWriter(Path.Combine(sPath, string.Format(@"{0}{1}_{2}.xml", "NFCe_", nF.t.T009_ChaveAcesso, DateTime.Now.ToString("ddMMyyyy_hhmmss")))))
                    {
                        sw.WriteLine(nF.t.T009_XML);
                    }

                    CountRegisters++;

                    ret_ids.AppendFormat("{0}{1}", nF.nf.Codigo, Base.ConstDelSynch);
                }
            }

            return ret_ids.ToString();
        }

        #endregion
    }
}
