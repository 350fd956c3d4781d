/*
 * Records this program's presence, version and assemblies in the S043_Servicos and
 * S044_Servicos_Assemblies tables of each configured SQL Server database, and reports the module
 * to a remote REST endpoint. The constructor makes sure an event log source exists and opens that
 * log for error messages. AppData is read once from the entry assembly and reused by every query.
 * IsDesativado reads the disable flag and refreshes the heartbeat row. AtualizaInformacoesServico
 * upserts the service row and its assemblies, then posts a SystemInfoSolravik payload. All SQL
 * goes through GetCommand, which turns {n} placeholders into @pn parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using FenteDex.Framework.Infra.Contracts;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Helpers;

namespace FenteDex.Framework.Infra
{
    public class ServiceInfoSOLRAVIK : IServiceInfoSolravik
    {
        #region Constantes
        /// <summary>
        /// {0} is replaced by the caller's log source, so "Billing" gives "Billing - [Service Info
        /// SOLRAVIK]".
        /// </summary>
        private const string CONST_LogSource = "{0} - [Service Info SOLRAVIK]";
        #endregion

        #region Dados da Aplicação
        private ApplicationData _servicedata;
        public ApplicationData AppData
        {
            get
            {
                // Loaded on first access from the entry assembly's file path and kept in
                // _servicedata, so later reads skip the lookup.
                return _servicedata ?? (_servicedata = AppInfo.GetAppData(Assembly.GetEntryAssembly().Location));
            }
        }
        #endregion

        public ServiceInfoSOLRAVIK(string serveruri, string logsource, string logname, List<string> connectionstring)
        {
            var source = string.Format(CONST_LogSource, logsource);

            // CreateEventSource throws if the source is already registered, so the check lets the
            // constructor run more than once on a machine.
            if (!EventLog.SourceExists(source, Environment.MachineName))
            {
                EventLog.CreateEventSource(new EventSourceCreationData(source, logname));
            }

            LogEventos = new EventLog(logname, Environment.MachineName, source);
            // Lets the log overwrite old entries when it is full instead of rejecting new writes.
            LogEventos.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            LogEventos.Source = source;

            ConnectionsString = connectionstring;
            ServerUri = serveruri;
        }

        private string ServerUri { get; set; }
        private List<string> ConnectionsString { get; set; }
        private EventLog LogEventos { get; set; }


        #region Métodos Públicos do Servidor Local
        public bool IsDesativado
        {
            get
            {
                // Connections are tried in order; the first database that holds a row for this
                // service name and machine decides the result.
                foreach (var connection in ConnectionsString)
                {
                    try
                    {
                        using (var dbCnn = new SqlConnection(connection))
                        {
                            dbCnn.Open();
                            var sql = "SELECT S043_IsDesativado FROM S043_Servicos WHERE S043_Servico = {0} AND S043_Estacao = {1}";
                            var isDisabledResult = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
                            if (!isDisabledResult.Read())
                                continue;
                            // Parses the column's text form, so a bit value read as "True" or
                            // "False" converts directly.
                            var isDisabled = Boolean.Parse(isDisabledResult["S043_IsDesativado"].ToString());
                            isDisabledResult.Close();

                            // The heartbeat runs before returning, so reading the flag also
                            // records the current version and a fresh last-communication time.
                            sql = "UPDATE S043_Servicos SET S043_Versao = {0}, S043_UltimaComunicacao = GETDATE() WHERE S043_Servico = {1} AND S043_Estacao = {2}";
                            GetCommand(dbCnn, sql, AppData.Version, AppData.Name, Environment.MachineName).ExecuteNonQuery();
                            return isDisabled;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening, querying or parsing is logged under this
                        // fixed message and the loop moves on; if every connection fails or has no
                        // row, the property returns false.
                        LogEventos.WriteEntry("String de conexão com o banco de dados, inválida!!!");
                    }
                }

                return false;
            }
        }

        public void AtualizaInformacoesServico(string mensagem, ModuleBackup moduleBackup = null)
        {
            // Unlike IsDesativado, every connection string is processed; a failure on one is
            // logged and the others still run.
            foreach (var connection in ConnectionsString)
            {
                try
                {
                    using (var dbCnn = new SqlConnection(connection))
                    {
                        dbCnn.Open();
                        // The local step throws when the service is disabled, which skips the
                        // server report for that connection.
                        AtualizaInformacoesServico_Local(dbCnn);
                        AtualizaInformacoesServico_Servidor(dbCnn, mensagem, moduleBackup);
                    }
                }
                catch (Exception ex)
                {
                    LogEventos.WriteEntry(ex.FullMessage());
                }
            }
        }
        #endregion

        #region Métodos Privados do Servidor Local
        /// <summary>
        /// Upserts the row keyed by service name and machine: an existing row throws if disabled,
        /// otherwise gets its version and time refreshed; a missing row is inserted with the flag
        /// at 0.
        /// </summary>
        private void AtualizaInformacoesServico_Local(SqlConnection dbCnn)
        {
            var sql = "SELECT S043_Id, S043_IsDesativado FROM S043_Servicos WHERE S043_Servico = {0} AND S043_Estacao = {1}";
            var isDisabledResult = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
            var serviceId = 0;
            if (isDisabledResult.Read())
            {
                serviceId = (int) isDisabledResult["S043_Id"];
                var isDisabled = Boolean.Parse(isDisabledResult["S043_IsDesativado"].ToString());
                isDisabledResult.Close();
                if(isDisabled)
                    throw new InvalidProgramException("Este aplicativo foi desativado para esta estação.");

                GetCommand(dbCnn, "UPDATE S043_Servicos SET S043_Versao = {0}, S043_UltimaComunicacao = GETDATE() WHERE S043_Id = {1}", AppData.Version, serviceId).ExecuteNonQuery();
            }
            else
            {
                isDisabledResult.Close();
                GetCommand(dbCnn, "INSERT INTO S043_Servicos (S043_Servico,S043_Estacao,S043_Versao,S043_UltimaComunicacao, S043_IsDesativado) VALUES ({0},{1},{2},GETDATE(),0)", AppData.Name, Environment.MachineName, AppData.Version).ExecuteNonQuery();
                // @@IDENTITY yields the last identity value created on this connection, here the
                // row just inserted; it goes through its string form to int.
                serviceId = int.Parse(GetCommand(dbCnn, "SELECT @@IDENTITY").ExecuteScalar().ToString());
            }

            // Each assembly of the application is then synced against the service id found or
            // created above.
            foreach (var assembly in AppData.Assemblies)
            {
                VerifyServiceAssemblies(dbCnn, serviceId, assembly);
            }
        }

        private void AtualizaInformacoesServico_Servidor(SqlConnection dbCnn, string mensagem, ModuleBackup moduleBackup = null)
        {
            var entryAssembly = Assembly.GetEntryAssembly();

            var sql = "SELECT TOP(1) e.CNPJ, e.LastUpdate_ID, e.VersaoConveniencia FROM Empresa e";

            var systemInfoQueryResult = GetCommand(dbCnn, sql, AppData.Name, Environment.MachineName).ExecuteReader();
            // Only the first Empresa row is used; with no row nothing is sent. The name and
            // machine arguments become parameters the query does not reference.
            if (!systemInfoQueryResult.Read()) return;

            var systemInfo = new SystemInfoSolravik()
            {
                Clientid = systemInfoQueryResult["CNPJ"].ToString(),
                IsConveniencia = Boolean.Parse(systemInfoQueryResult["VersaoConveniencia"].ToString())
            };

            systemInfo.Modules.Add(new Modules()
            {
                Name = AppData.Name,
                MachineName = Environment.MachineName,
                Version = AppData.Version,
                GuidProduct = AppData.Id == null ? Guid.Empty : new Guid(AppData.Id),
                IsDisabled = false,
                Mensagem = mensagem,
                ModuleBackup = moduleBackup
            });

            // Posts the payload to the "UpdateModulesInfo" action on ServerUri.
            var response = RestHelper.PostResponse<bool>(ServerUri, "UpdateModulesInfo", systemInfo, "", false, "", "", "", false);
        }

        /// <summary>
        /// Upserts one assembly row keyed by the pair of service id and assembly id.
        /// </summary>
        private void VerifyServiceAssemblies(SqlConnection dbcnn, int service_id, AssemblyData assembly)
        {
            var sql = "SELECT S044_Id FROM S044_Servicos_Assemblies WHERE  S043_Id = {0} AND S044_Id = {1}";
            bool exists;
            // The reader is disposed before the next command runs, since a connection without
            // multiple active result sets allows only one open reader.
            using (var reader = GetCommand(dbcnn, sql, service_id, assembly.Id).ExecuteReader())
                exists = reader.Read();
            if (exists)
            {
                // On an existing row only the version column changes, set to the application's
                // version.
                GetCommand(dbcnn, "UPDATE S044_Servicos_Assemblies SET S044_Versao = {0} WHERE S043_Id = {1} AND S044_Id = {2}", AppData.Version, service_id, assembly.Id).ExecuteNonQuery();
            }
            else
            {
                GetCommand(dbcnn, "INSERT INTO S044_Servicos_Assemblies (S043_Id,S044_Id,S044_Nome,S044_Titulo,S044_Versao,S044_Caminho) VALUES ({0},{1},{2},{3},{4},{5})", service_id, assembly.Id, assembly.Name, assembly.Title, assembly.Version, assembly.Path).ExecuteNonQuery();
            }
        }
        #endregion

        private SqlCommand GetCommand(SqlConnection dbCnn, string command, params object[] args)
        {
            var dbCmd = dbCnn.CreateCommand();
            dbCmd.CommandText = args != null ? string.Format(command, args.Select((arg, index) => (object)("@p" + index)).ToArray()) : command;
            for (var index = 0; args != null && index < args.Length; index++)
                dbCmd.Parameters.AddWithValue("@p" + index, args[index] is IConvertible ? args[index] : Convert.ToString(args[index]));
            return dbCmd;
        }
    }
}
