/*
 * Keeps each configured SQL Server database informed of which machine runs this service, its
 * version, product id and assemblies, and enforces that only one machine runs it actively.
 * AtualizaInformacoesServico first adds the S043_ProductId column when missing, refuses to start
 * when another machine reported the same service within five minutes, stops the service when it is
 * disabled here, upserts its S043_Servicos row through AddOrUpdateAppInfo and posts a SystemInfo
 * payload to the REST server. IsDesativado stops the service when this machine has no row and
 * otherwise refreshes the heartbeat. Both go through GetCommand, which binds {n} placeholders as
 * @pn parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Contracts;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Helpers;

namespace FenteDex.Framework.ServicesInfo
{
    public class ServiceInfo : IServiceInfo
    {
        #region Constantes
        /// <summary>
        /// {0} is replaced by the caller's log source, giving for example "Billing - [Service
        /// Info]".
        /// </summary>
        private const string LOG_SOURCE = "{0} - [Service Info]";
        #endregion

        #region Dados da Aplicação

        private ApplicationData _servicedata;
        public ApplicationData AppData
        {
            get
            {
                // Read once from the entry assembly's path and cached in _servicedata for all
                // later queries.
                return _servicedata ?? (_servicedata = AppInfo.GetAppData(Assembly.GetEntryAssembly().Location));
            }
        }
        #endregion

        public ServiceInfo(string serveruri, string logsource, string logname, List<string> connectionstring, string InfoAditional = "")
        {
            var source = string.Format(LOG_SOURCE, logsource);

            // CreateEventSource throws when the source already exists, so it is only called for a
            // new source.
            if (!EventLog.SourceExists(source, Environment.MachineName))
            {
                EventLog.CreateEventSource(new EventSourceCreationData(source, logname));
            }

            LogEventos = new EventLog(logname, Environment.MachineName, source);
            // Mono's event log has no overflow policy and throws NotSupportedException.
            try { LogEventos.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
            LogEventos.Source = source;

            ConnectionsString = connectionstring;
            ServerUri = serveruri;
            // This text is sent as the Products field of the module reported to the server.
            _InfAdt = InfoAditional;
        }
        private string _InfAdt;

        private string ServerUri { get; set; }
        private List<string> ConnectionsString { get; set; }
        private EventLog LogEventos { get; set; }

        public bool IsDesativado
        {
            get
            {
                // No exception handling here: a failure to open or query a database reaches the
                // caller.
                foreach (var connection in ConnectionsString)
                {
                    using (var dbCnn = new SqlConnection(connection))
                    {
                        dbCnn.Open();
                        var sql = "SELECT S043_Id, S043_IsDesativado FROM S043_Servicos WITH (NOLOCK) WHERE S043_Servico = {0} AND S043_Estacao = {1}";
                        var isDisabledResult = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
                        if (!isDisabledResult.Read())
                        {
                            // With no row for this machine the service is stopped through
                            // Common.ParaServico and the next connection is tried; if none has a
                            // row the result is false.
                            Common.ParaServico(AppData.Name);
                            continue;
                        }

                        // Passing the found id makes AddOrUpdateAppInfo take its update branch,
                        // refreshing version, product id and last communication; GetBoolean then
                        // reads S043_IsDesativado as a bit.
                        AddOrUpdateAppInfo(dbCnn, isDisabledResult["S043_Id"]);
                        return (isDisabledResult.GetBoolean(1));                        
                    }
                }

                return false;
            }
        }

        public void AtualizaInformacoesServico()
        {
            try
            {
                // The try encloses the whole loop, so an exception on one connection, including
                // the deliberate ones below, skips every remaining connection.
                foreach (var connection in ConnectionsString)
                {
                    object s043Id = null;
                    using (var dbCnn = new SqlConnection(connection))
                    {
                        dbCnn.Open();
                        // The schema check comes first so that S043_ProductId exists before
                        // AddOrUpdateAppInfo writes it.
                        UpdateDatabase(dbCnn);
                        // Looks for an active row of this same service on a different machine that
                        // has reported at least once.
                        var sql = " SELECT S043_Id, S043_Estacao, S043_UltimaComunicacao " +
                            "FROM S043_Servicos WITH (NOLOCK) " +
                            "WHERE S043_Servico = {0} " +
                            "AND S043_Estacao <> {1} " +
                            "AND S043_IsDesativado = 0" +
                            "AND S043_UltimaComunicacao IS NOT NULL";
                        var lastCommunication = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
                        if (lastCommunication.Read())
                        {
                            // Only the first returned row is checked. Example: a report 3 minutes
                            // ago gives 3 < 5, so the service is stopped and startup rejected; 6
                            // minutes ago lets it continue. The local clock is compared with a
                            // time written by the server's GETDATE().
                            if (DateTime.Now.Subtract(lastCommunication.GetDateTime(2)).TotalMinutes < 5)
                            {
                                Common.ParaServico(AppData.Name);
                                // This exception is caught at the end of the method and written to
                                // the event log rather than passed to the caller.
                                throw new InvalidProgramException("TENTATIVA DE INICIALIZAÇÃO INVÁLIDA!\nJá existe uma instância do serviço (" + AppData.Name + ") em execução na estação " + lastCommunication.GetString(1) + ".\n\nPara que essa instância seja incializada com sucesso, é necessário desativar a instância já existente.");
                            }
                        }

                        sql = "SELECT S043_Id, S043_IsDesativado FROM S043_Servicos WITH (NOLOCK) WHERE S043_Servico = {0} " +
                            "AND S043_Estacao = {1}";
                        lastCommunication = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
                        if (lastCommunication.Read())
                        {
                            if (Boolean.Parse(lastCommunication["S043_IsDesativado"].ToString()))
                            {
                                Common.ParaServico(AppData.Name);
                                throw new InvalidProgramException("Este aplicativo foi desativado para esta estação.");
                            }

                            // s043Id stays null when this machine has no row, which makes
                            // AddOrUpdateAppInfo insert one.
                            s043Id = lastCommunication["S043_Id"];
                        }

                        AddOrUpdateAppInfo(dbCnn, s043Id);
                        // Only the first Empresa row is reported; with no row nothing is posted
                        // for this connection.
                        sql = "SELECT TOP(1) e.CNPJ, e.LastUpdate_ID, e.VersaoConveniencia, e.CRT FROM Empresa e";
                        lastCommunication = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
                        if (lastCommunication.Read())
                        {
                            var systemInfo = new SystemInfo
                            {
                                Clientid = lastCommunication["CNPJ"].ToString().RemoveIlegalChars(),
                                Build = Int32.Parse(lastCommunication["LastUpdate_ID"].ToString()),
                                IsConveniencia = Boolean.Parse(lastCommunication["VersaoConveniencia"].ToString()),
                                ProductId = "F71400C8-6A16-407A-9ACA-163668A40FE1",
                                ClientCrt = Convert.ToInt32(lastCommunication["CRT"])
                            };
                            systemInfo.Modules.Add(new ModuleInfo
                            {
                                Name = AppData.Name,
                                MachineName = Environment.MachineName,
                                Products = _InfAdt,
                                GuidProduct = AppData.Id,
                                Version = AppData.Version,
                                IsDisabled = false
                            });

                            // Posts the payload to the "updateclientmodulesinfo" action on
                            // ServerUri.
                            var response = RestHelper.PostResponse<bool>(ServerUri, "updateclientmodulesinfo", systemInfo, "", false, "", "", "", false);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Every failure, including a rejected or disabled startup, is logged as an Error
                // entry.
                LogEventos.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A non-null id updates that row's product id, version and heartbeat; a null id inserts a
        /// new enabled row and registers the application's assemblies. Assemblies are synced only
        /// on insert.
        /// </summary>
        private void AddOrUpdateAppInfo(SqlConnection dbCnn, object s043Id)
        {
            string sql = string.Empty;
            if (s043Id != null)
            {
                sql = "UPDATE S043_Servicos SET S043_ProductId = {0}, S043_Versao = {1}, S043_UltimaComunicacao = GETDATE() WHERE " +
                    "S043_Id = {2}";
                GetCommand(dbCnn, sql, AppData.Id, AppData.Version, s043Id).ExecuteNonQuery();
            }
            else
            {
                sql = "INSERT INTO S043_Servicos (" +
                    "S043_ProductId, S043_Servico, S043_Estacao, S043_Versao, S043_UltimaComunicacao, S043_IsDesativado) VALUES (" +
                    "{0}," +
                    "{1}," +
                    "{2}," +
                    "{3}," +
                    "GETDATE(),0)";
                GetCommand(dbCnn, sql, AppData.Id, AppData.Name, Environment.MachineName, AppData.Version).ExecuteNonQuery();
                
                // ExecuteScalar on @@IDENTITY returns a decimal object, which is passed on
                // unchanged as the service id parameter.
                s043Id = GetCommand(dbCnn, "SELECT @@IDENTITY").ExecuteScalar();

                foreach (var assembly in AppData.Assemblies)
                    VerifyServiceAssemblies(dbCnn, s043Id, assembly);
            }
        }

        private void VerifyServiceAssemblies(SqlConnection dbcnn, object service_id, AssemblyData assembly)
        {
            string sql = "SELECT S044_Id FROM S044_Servicos_Assemblies WITH (NOLOCK) WHERE  " +
                "S043_Id = {0} AND S044_Id = {1}";
            object[] args;

            // The existence check picks the UPDATE or INSERT text and its arguments; both share
            // the single ExecuteNonQuery at the end.
            if (GetCommand(dbcnn, sql, service_id, assembly.Id).ExecuteReader().Read())
            {
                sql = "UPDATE S044_Servicos_Assemblies SET S044_Versao = {0} WHERE " +
                    "S043_Id = {1} " +
                    "AND S044_Id = {2}";
                args = new object[] { AppData.Version, service_id, assembly.Id };
            }
            else
            {
                sql = "INSERT INTO S044_Servicos_Assemblies (S043_Id, S044_Id, S044_Nome, S044_Titulo, S044_Versao, S044_Caminho) VALUES (" +
                    "{0}," +
                    "{1}," +
                    "{2}," +
                    "{3}," +
                    "{4}," +
                    "{5}" +
                    ")";
                args = new object[] { service_id, assembly.Id, assembly.Name, assembly.Title, assembly.Version, assembly.Path };
            }

            GetCommand(dbcnn, sql, args).ExecuteNonQuery();
        }

        private SqlCommand GetCommand(SqlConnection dbCnn, String command, params object[] args)
        {
            var dbCmd = dbCnn.CreateCommand();
            dbCmd.CommandText = args != null ? string.Format(command, args.Select((arg, index) => (object)("@p" + index)).ToArray()): command;
            for (var index = 0; args != null && index < args.Length; index++)
                dbCmd.Parameters.AddWithValue("@p" + index, args[index] is IConvertible ? args[index] : Convert.ToString(args[index]));
            return dbCmd;
        }

        /// <summary>
        /// Adds S043_ProductId only when INFORMATION_SCHEMA shows it missing, so repeating the call
        /// on every update changes nothing once the column exists.
        /// </summary>
        private void UpdateDatabase(SqlConnection dbccn)
        {
            var sql = new StringBuilder();
            sql.AppendLine("IF NOT (EXISTS (SELECT c.COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS c " +
                        " WHERE c.TABLE_NAME = 'S043_Servicos' AND c.COLUMN_NAME = 'S043_ProductId'))");
            // NULL lets the column be added to a table that already has rows.
            sql.AppendLine("ALTER TABLE S043_Servicos ADD S043_ProductId UNIQUEIDENTIFIER NULL");
            GetCommand(dbccn, sql.ToString()).ExecuteNonQuery();
        }
    }
}
