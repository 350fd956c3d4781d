/*
 * Records the running service or app in table S043_Servicos on each configured SQL Server
 * database, keyed by AppData.Name and the machine name, and tells whether it was disabled for this
 * machine. AtualizaInformacoesServico adds the S043_ProductId column when missing. For ordinary
 * services it then stops start-up if another machine reported the same service within five
 * minutes, or if this machine's row is disabled. Otherwise it updates or inserts this machine's
 * row through AddOrUpdateAppInfo. IsDesativado reads the disabled flag and refreshes the row as a
 * side effect. Exceptions in both are caught and logged through Utility_Events.SavePathLogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FenteDex.Framework.Infra.Contracts;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.Infra.ServicesInfo
{
    public class ServiceInfo : IServiceInfo
    {
        #region Properties
        private List<string> ListServerUri
        {
            get;
            set;
        } = new List<string>();
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores its arguments. No database work happens until IsDesativado or
        /// AtualizaInformacoesServico is used.
        /// </summary>
        public ServiceInfo( enum_ServiceOrApp eServiceOrApp, List<string> listServerUri, List<string> connectionstring, string InfoAditional = "", bool IsGetProductName = false,bool isApp = false)
        {
            ServiceOrApp = eServiceOrApp;
            ConnectionsString = connectionstring;
            ListServerUri = listServerUri;
            _InfAdt = InfoAditional;
            _IsGetProductName = IsGetProductName;            
            _IsApp = isApp;
        }
        #endregion

        #region Fields
        private const string LOG_SOURCE = "Service Info";

        private bool _IsGetProductName,_IsApp;
        private enum_ServiceOrApp ServiceOrApp;
        private List<string> ConnectionsString { get; set; }
        /// <summary>
        /// The FenteDex value sends an empty name, so the entry assembly's own data is used.
        /// </summary>
        private string NameApp => ServiceOrApp != enum_ServiceOrApp.FenteDex ? ServiceOrApp.GetEnumDescription() : string.Empty;

        /// <summary>
        /// Every read queries the databases. Connection strings are tried in order, and the first
        /// database holding a row for this service and machine gets its row refreshed and decides
        /// the result. Where there is no row and this is not an app, Common.ParaServico is called
        /// and the next database is tried. Returns false when no row is found or any error is
        /// logged.
        /// </summary>
        public bool IsDesativado
        {
            get
            {
                try
                {
                    foreach (var connstr in ConnectionsString)
                    {
                        using (var dbcnn = new SqlConnection(connstr))
                        {
                            dbcnn.Open();

                            // WITH (NOLOCK) reads without waiting on locks held by other writers.
                            string select = "SELECT S043_Id, S043_IsDesativado FROM S043_Servicos WITH (NOLOCK) " +
                                                " WHERE S043_Servico = @Servico" +
                                                " AND S043_Estacao = @Estacao";

                            var ds = Command_DataReader(dbcnn, select, Param("@Servico", AppData.Name), Param("@Estacao", Environment.MachineName));
                            if (ds.Rows.Count > 0)
                            {
                                var settings = new SettingsManager();

                                string filepath = Path.Combine(settings.GetAppSettingsPath(), settings.GetAppSettingsFilename());

                                var appSettingsBase64 = string.Empty;
                                // The settings file is attached as Base64 only when AppData.Name
                                // is one of the two listed names and the settings path contains
                                // that name. Otherwise the empty string makes AddOrUpdateAppInfo
                                // store NULL.
                                if ((new[] { "FenteDex", "FenteDex.DigitalWalletClient" }.Contains(AppData.Name)) && (filepath.Contains(AppData.Name)))
                                {
                                    var fileBytes = File.ReadAllBytes(filepath);
                                    appSettingsBase64 = Convert.ToBase64String(fileBytes);
                                }

                                AddOrUpdateAppInfo(dbcnn, ds.Rows[0]["S043_Id"], appSettingsBase64);
                                // The bit column's text is "True" or "False", which bool.Parse
                                // accepts.
                                return bool.Parse(ds.Rows[0]["S043_IsDesativado"].ToString());
                            }
                            else if (!_IsApp)
                            {
                                Common.ParaServico(AppData.Name);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Utility_Events.SavePathLogs(ex.FullMessage(),LOG_SOURCE, ServiceOrApp, enum_Notification.Error, nameof(IsDesativado));
                }

                return false;
            }
        }

        /// <summary>
        /// Built once per instance on first access from the entry assembly's location and then
        /// reused, so name, id and version stay fixed for the object's life.
        /// </summary>
        public ApplicationData AppData => _servicedata ?? (_servicedata = AppInfo.GetAppData(Assembly.GetEntryAssembly().Location, _IsGetProductName, NameApp));
        #endregion
        private string _InfAdt;
        private ApplicationData _servicedata;
        #region Methods
        /// <summary>
        /// Runs for each connection string in turn. Any exception, including the two
        /// InvalidProgramExceptions thrown below, is caught by the outer catch and logged. The
        /// exception ends the loop, so the remaining databases are not processed.
        /// </summary>
        public void AtualizaInformacoesServico()
        {
            try
            {
                var settings = new SettingsManager();

                string filepath = Path.Combine(settings.GetAppSettingsPath(), settings.GetAppSettingsFilename());

                foreach (var connstr in ConnectionsString)
                {
                    // Stays null unless a row for this machine is found, and null makes
                    // AddOrUpdateAppInfo insert a new row.
                    object s043Id = null;

                    using (var dbcnn = new SqlConnection(connstr))
                    {
                        dbcnn.Open();

                        // Runs before the queries so the UPDATE and INSERT that set S043_ProductId
                        // work on a table that lacked the column.
                        UpdateDatabase(dbcnn);

                        // Finds rows for the same service on other machines that are active and
                        // have reported at least once.
                        string select = "SELECT S043_Id, S043_Estacao, S043_UltimaComunicacao FROM S043_Servicos WITH (NOLOCK) " +
                                " WHERE (S043_Servico = @Servico)" +
                                " AND (S043_Estacao <> @Estacao) AND (S043_IsDesativado = 0) AND (S043_UltimaComunicacao IS NOT NULL)";

                        var ds = Command_DataReader(dbcnn, select, Param("@Servico", AppData.Name), Param("@Estacao", Environment.MachineName));

                        foreach (DataRow row in ds.Rows)
                        {   //Se for do tipo 'FenteDex', permite pois MAIS de uma instancia no mesmo posto pode acontecer, quando se tem servicos distribuidos em varios PCs.
                            // Rows from other machines are ignored for the FenteDex value and for
                            // apps, so only other services can be blocked here.
                            if (ServiceOrApp == enum_ServiceOrApp.FenteDex)
                            {
                                Console.Write("Nada faz! ***Se for do tipo 'FenteDex', permite pois MAIS de uma instancia no mesmo posto pode acontecer, quando se tem servicos distribuidos em varios PCs.***");
                            }

                            //Se for do tipo 'App', permite pois nao se trata de servico do WINDOWs. E pode ser distribuido em varios PCs.
                            else if (_IsApp)
                            {
                                Console.Write("Nada faz! ***Se for do tipo 'App', permite pois nao se trata de servico do WINDOWs. E pode ser distribuido em varios PCs.***");
                            }
                            else
                            {
                                var agora = DateTime.Now;
                                // The stored time is parsed from its text in the current culture
                                // and compared with local DateTime.Now. A last report 3 minutes
                                // ago stops start-up, while one 7 minutes ago is treated as stale
                                // and ignored.
                                var desdeUltimaComunicacao = agora.Subtract(DateTime.Parse(row["S043_UltimaComunicacao"].ToString()));

                                //Já existe 5 minutos que o serviço encontra-se em EXECUÇÃO.
                                if (desdeUltimaComunicacao.TotalMinutes > 5)
                                {
                                    Console.Write("Nada faz! ***Já existe 5 minutos que o serviço encontra-se em EXECUÇÃO.***");
                                }
                                else
                                {
                                    // Common.ParaServico is called before throwing, and the
                                    // exception is then caught and logged by the outer catch.
                                    Common.ParaServico(AppData.Name);

                                    throw new InvalidProgramException($"TENTATIVA DE INICIALIZAÇÃO INVÁLIDA!\n" +
                                        $"Já existe uma instância do serviço ({AppData.Name}) em execução na estação {row["S043_Estacao"].ToString()}.\n\n" +
                                        $"Para que essa instância seja incializada com sucesso, é necessário desativar a instância já existente.");
                                }
                            }
                        }

                        select = "SELECT S043_Id, S043_IsDesativado FROM S043_Servicos WITH (NOLOCK) " +
                                "WHERE (S043_Servico = @Servico) AND (S043_Estacao = @Estacao)";

                        ds = Command_DataReader(dbcnn, select, Param("@Servico", AppData.Name), Param("@Estacao", Environment.MachineName));

                        foreach (DataRow row in ds.Rows)
                        {
                            // A disabled row stops an ordinary service, while an app still gets
                            // its row refreshed. If several rows match, the last row's id is kept.
                            if (bool.Parse(row["S043_IsDesativado"].ToString()) && !_IsApp)
                            {
                                Common.ParaServico(AppData.Name);

                                throw new InvalidProgramException("Este aplicativo foi desativado para esta estação.");
                            }
                            else s043Id = row["S043_Id"];
                        }

                        var appSettingsBase64 = string.Empty;

                        if ((new[] { "FenteDex", "FenteDex.DigitalWalletClient" }.Contains(AppData.Name)) && (filepath.Contains(AppData.Name)))
                        {
                            var fileBytes = File.ReadAllBytes(filepath);
                            appSettingsBase64 = Convert.ToBase64String(fileBytes);
                        }

                        // Runs for every database that got this far, inserting when s043Id is
                        // still null and updating otherwise.
                        AddOrUpdateAppInfo(dbcnn, s043Id, appSettingsBase64);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), LOG_SOURCE, ServiceOrApp, enum_Notification.Error, nameof(AtualizaInformacoesServico));
            }
        }

        private void AddOrUpdateAppInfo(SqlConnection dbCnn, object s043Id, string fileSettingBase64)
        {
            var sql = string.Empty;


            object configValue = (string.IsNullOrEmpty(fileSettingBase64) || string.IsNullOrWhiteSpace(fileSettingBase64)) ? (object)DBNull.Value : fileSettingBase64;

            if (s043Id != null)
            {
                sql = @"UPDATE [S043_Servicos] SET S043_ProductId = @ProductId,S043_Versao = @Versao,"
                                + "S043_UltimaComunicacao = GETDATE(),S043_ConfigServiceBase64 = @ConfigServiceBase64"
                                + " WHERE " + "(S043_Id = @Id)";
                Command_Execute(dbCnn, sql,
                    Param("@ProductId", AppData.Id),
                    Param("@Versao", AppData.Version),
                    Param("@ConfigServiceBase64", configValue),
                    Param("@Id", s043Id));
            }
            else
            {
                sql = @"INSERT INTO [S043_Servicos] (S043_ProductId,S043_Servico,S043_Estacao,S043_Versao,S043_UltimaComunicacao,S043_IsDesativado,S043_ConfigServiceBase64)" +
                                        "VALUES (@ProductId,@Servico,@Estacao,@Versao,GETDATE(),0,@ConfigServiceBase64)";
                Command_Execute(dbCnn, sql,
                    Param("@ProductId", AppData.Id),
                    Param("@Servico", AppData.Name),
                    Param("@Estacao", Environment.MachineName),
                    Param("@Versao", AppData.Version),
                    Param("@ConfigServiceBase64", configValue));

                // @@IDENTITY returns the last identity value made on this connection, here the row
                // just inserted.
                s043Id = Command_Scalar(dbCnn, "SELECT @@IDENTITY");
                foreach (var item in AppData.Assemblies)
                {
                    VerifyServiceAssemblies(dbCnn, s043Id, item);
                }
            }
        }

        /// <summary>
        /// Updates or inserts the S044_Servicos_Assemblies row keyed by service id and assembly id,
        /// after first checking whether it exists.
        /// </summary>
        private void VerifyServiceAssemblies(SqlConnection dbcnn, object service_id, AssemblyData assembly)
        {
            string sql = "SELECT S044_Id FROM S044_Servicos_Assemblies WITH (NOLOCK) " +
                        "WHERE " +
                        "S043_Id = @ServiceId AND S044_Id = @AssemblyId";

            var ds = Command_DataReader(dbcnn, sql, Param("@ServiceId", service_id), Param("@AssemblyId", assembly.Id));
            if (ds.Rows.Count > 0)
            {
                sql = "UPDATE S044_Servicos_Assemblies SET " +
                      "S044_Versao = @Versao " +
                      "WHERE " +
                      "S043_Id = @ServiceId " +
                      "AND S044_Id = @AssemblyId";

                Command_Execute(dbcnn, sql,
                    Param("@Versao", AppData.Version),
                    Param("@ServiceId", service_id),
                    Param("@AssemblyId", assembly.Id));
            }
            else
            {
                sql = "INSERT INTO S044_Servicos_Assemblies (S043_Id, S044_Id, S044_Nome, S044_Titulo, S044_Versao, S044_Caminho) " +
                      "VALUES (@ServiceId,@AssemblyId,@Nome,@Titulo,@Versao,@Caminho)";

                Command_Execute(dbcnn, sql,
                    Param("@ServiceId", service_id),
                    Param("@AssemblyId", assembly.Id),
                    Param("@Nome", assembly.Name),
                    Param("@Titulo", assembly.Title),
                    Param("@Versao", assembly.Version),
                    Param("@Caminho", assembly.Path));
            }
        }

        #region SQL

        /// <summary>
        /// A null value becomes an empty string, not SQL NULL. Callers that need NULL pass
        /// DBNull.Value themselves, as AddOrUpdateAppInfo does.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? string.Empty);
        }

        /// <summary>
        /// Returns the first column of the first row of the result.
        /// </summary>
        private object Command_Scalar(SqlConnection dbCnn, string command, params SqlParameter[] parameters)
        {
            var sqlComnd = dbCnn.CreateCommand();
            sqlComnd.CommandText = command;
            if (parameters != null)
                sqlComnd.Parameters.AddRange(parameters);

            return sqlComnd.ExecuteScalar();
        }

        /// <summary>
        /// Loads every row into a DataTable and closes the reader before returning. A connection
        /// without multiple active result sets allows only one open reader, so the next command on
        /// dbCnn can run.
        /// </summary>
        private DataTable Command_DataReader(SqlConnection dbCnn, string command, params SqlParameter[] parameters)
        {
            var sqlCmd = dbCnn.CreateCommand();
            sqlCmd.CommandText = command;
            if (parameters != null)
                sqlCmd.Parameters.AddRange(parameters);

            var sqlReader = sqlCmd.ExecuteReader();
            var dataTable = new DataTable();
            dataTable.Load(sqlReader);
            sqlReader.Close();

            return dataTable;
        }

        private void Command_Execute(SqlConnection dbCnn, string command, params SqlParameter[] parameters)
        {
            var sqlCmd = dbCnn.CreateCommand();
            sqlCmd.CommandText = command;
            if (parameters != null)
                sqlCmd.Parameters.AddRange(parameters);
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds S043_ProductId as a nullable uniqueidentifier only when INFORMATION_SCHEMA shows it
        /// is missing, so running it on every call is harmless.
        /// </summary>
        private void UpdateDatabase(SqlConnection dbccn)
        {
            var sql = new StringBuilder();

            sql.AppendLine("IF NOT (EXISTS (SELECT c.COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS c " +
                            " WHERE c.TABLE_NAME = 'S043_Servicos' AND c.COLUMN_NAME = 'S043_ProductId'))");
            sql.AppendLine("ALTER TABLE S043_Servicos ADD S043_ProductId UNIQUEIDENTIFIER NULL");
            Command_Execute(dbccn, sql.ToString());
        }

        #endregion
        #endregion
    }
}
