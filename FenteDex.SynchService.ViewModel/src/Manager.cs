/*
 * Runs the service's periodic synchronization. Initialize refreshes the connection strings,
 * updates the service info record, reads the tsus_connection code from the Empresa table and
 * builds the self-updater. StartTask then picks the import/export pair for the configured
 * integration and starts a timer that calls DoSynch. Each DoSynch pass checks whether the station
 * was deactivated, runs both UpdateDB calls once per process and then exports. StopTask disposes
 * the timer, stops the updater and clears Resources.IsValidate so the next run checks the company
 * again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using GalaSoft.MvvmLight;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.UpdateService;
using FenteDex.Framework.ServicesInfo;
using FenteDex.Framework.Infra;
using System.Data.SqlClient;


namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Base View Model
    /// </summary>
    public class Manager : Base
    {
        #region Propriedades
        /// <summary>
        /// Static, so this one lock guards DoSynch across all Manager instances, not just this one.
        /// </summary>
        protected static readonly Object Locker = new Object();

        protected static Timer Timer;

        private static Empresa empresa { get; set; }

        /// <summary>
        /// Created only by Initialize; StartTask and StopTask skip it while it is null, so
        /// StartTask without Initialize runs no self-update.
        /// </summary>
        protected SelftUpdate selfUpdate;

        /// <summary>
        /// Static flag set only after both UpdateDB calls succeed, so the model update runs once
        /// per process; if either call throws it stays false and the next tick tries again.
        /// </summary>
        private static bool IsUpdatedModel { get; set; }

        private IExport _IExport { get; set; }
        private IImport _IImport { get; set; }

        protected ServiceInfo ServiceInfo
        {
            get
            {
                // Built lazily on first access; with a debugger attached it points at a fixed
                // development URL instead of the configured LocalUrlWsUs.
                if (serviceInfo == null)
                    serviceInfo = new ServiceInfo((System.Diagnostics.Debugger.IsAttached ? "http://update-host.example/tsusrest/service.svc/" : FileCommon.LocalUrlWsUs), "SS", ConstNameLogInf, new List<string> { ConnectionStr });

                return serviceInfo;

            }
        }




        #endregion

        #region Metodos
        /// <summary>
        /// Inicializa valores da base de dados e ServiceInfo
        /// </summary>
        public void Initialize()
        {
            // Connection strings are refreshed first because the ServiceInfo built below and the
            // Empresa query both take ConnectionStr.
            try
            {
                //Antes de inicializar o banco de dados obtem as strings
                ChangeStringConection();

                //Garante que a tabela seja criada
                if (ServiceInfo != null)
                    ServiceInfo.AtualizaInformacoesServico();

                //pega o tsus_connection da tabela "Empresa"
                string tscode = GetTsus_Connection(ConnectionStr);

                //inicializa o atualizador
                selfUpdate = new SelftUpdate(
                                            "SS"
                                            , ConstNameLogInf
                                            , tscode
                                            , 1
                                            );
            }
            catch(WrongSGVersionException wsge)
            {
                // Both handlers log and rethrow a plain Exception holding only the message, so
                // callers see neither the original type nor its stack trace.
                Log.WriteEntry("Override Initialize(): " + ExcecoesTratamento.GetTextoExcecao(wsge), EventLogEntryType.Error);
                throw new Exception(wsge.Message);
            }
            catch (Exception ex)
            {
                Log.WriteEntry("Override Initialize(): " + ExcecoesTratamento.GetTextoExcecao(ex), EventLogEntryType.Error);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Inicializa as Task: Timer e SelftUpdate
        /// </summary>
        public void StartTask()
        {
            // Runs before the timer exists because the first DoSynch callback fires at once (due
            // time zero) and reads the chosen pair; it then repeats every LocalInterval minutes,
            // and an interval of zero makes it fire only once.
            InitializeProtocol();

            //Timer temporizador de exportação de dados
            Timer = new Timer(DoSynch, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(FileCommon.LocalInterval));

            //Auto atualizador de serviço
            if (selfUpdate != null && !(System.Diagnostics.Debugger.IsAttached))
                selfUpdate.StartTask();
        }

        /// <summary>
        /// Para as Task: Timer e SelftUpdate
        /// </summary>
        public void StopTask()
        {
            if (Timer != null)
            {
                Timer.Dispose();
                Timer = null;
            }

            if (selfUpdate != null)
                selfUpdate.StopTask();

            // Clearing this makes Resource_BeltaDex.ValidationsCompanie check the remote company
            // CNPJ again after the next start.
            Resources.IsValidate = false;
        }

        #endregion

        #region Metodos protected
        /// <summary>
        /// Define qual protocol ativo.
        /// </summary>
        private void InitializeProtocol()
        {
            // Codes: 0 selects BeltaDex (Portal when the type is DashBoard), 1 selects SOLRAVIK, 2
            // selects Sankhya; any other value leaves both null and DoSynch does nothing.
            switch (FileCommon.LocalCompanyIntegration)
            {
                //BeltaDex
                case (int)Resources.CompanyIntegration.BeltaDex:
                    //BeltaDex Portal
                    if ((int)Resources.TypeService.DashBoard == FileCommon.LocalTypeIntegration)
                    {
                        // For BeltaDex the DashBoard type uses the Portal pair; this break skips
                        // the plain BeltaDex pair below.
                        _IExport = new IExportPortal();
                        _IImport = new IImportPortal();
                        break;
                    }

                    _IExport = new IExportBeltaDex();
                    _IImport = new IImportBeltaDex();
                    break;
                //Sankhya
                case (int)Resources.CompanyIntegration.Sankhya:
                    _IExport = new IExportSankhya();
                    _IImport = new IImportSankhya();
                    break;
                //Solravik
                case (int)Resources.CompanyIntegration.SOLRAVIK:
                    _IExport = new IExportSOLRAVIK();
                    _IImport = new IImportSOLRAVIK();
                    break;
                default:
                    _IExport = null;
                    _IImport = null;
                    break;

            }
        }

        /// <summary>
        /// Task para sincronizar dados entre BeltaDex e Web Service(Replication Fentedex)
        /// </summary>
        /// <param name="stateobj"></param>
        private void DoSynch(object stateobj)
        {
            // TryEnter does not wait: if the previous pass still holds Locker, this tick returns
            // without doing anything.
            if (Monitor.TryEnter(Locker))
            {
                try
                {
                    // The deactivation check runs before the work and again in finally, so a
                    // station disabled during a pass is stopped even when the export throws.
                    ServiceInfoTs();

                    if (_IImport != null && _IExport != null)
                    {
                        if (!IsUpdatedModel)
                        {
                            _IImport.UpdateDB(FileCommon);
                            _IExport.UpdateDB(FileCommon);

                            IsUpdatedModel = true;
                        }

                        //Envia para os serviços ativos
                        _IExport.Export(FileCommon);

                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged; the timer keeps firing and the next tick retries.
                    Log.WriteEntry("DoWork(): " + ex.FullTextException(), EventLogEntryType.Error);
                }
                finally
                {
                    ServiceInfoTs();
                    //Libera a trava
                    Monitor.Exit(Locker);
                }
            }
        }

        /// <summary>
        /// Verifica se o aplicativo/serviço está liberado para esta estação, caso contrário finaliza o serviço!
        /// </summary>
        private void ServiceInfoTs()
        {
            try
            {
                // Failures in this check are logged and swallowed, so DoSynch carries on.
                if (ServiceInfo.IsDesativado)
                {
                    Log.WriteEntry("ServiceInfoTs(): Este aplicativo/serviço foi desativado para esta estação!", EventLogEntryType.Error);
                    Common.ParaServico(ConstNameService);
                }
            }
            catch (Exception ex)
            {
                Log.WriteEntry("ServiceInfoTs(): " + ExcecoesTratamento.GetTextoExcecao(ex), EventLogEntryType.Error);
            }

        }

        /// <summary>
        /// Returns tsus_connection from the first Empresa row, or an empty string when the table
        /// has no rows; a database NULL also becomes empty through DBNull.ToString. Connection
        /// failures propagate to Initialize, which logs them. With TOP 1 the read loop runs at most
        /// once.
        /// </summary>
        private string GetTsus_Connection(string stringConnection)
        {
            string result = (string.Empty);

            var cn = new SqlConnection(stringConnection);
            cn.Open();

            using (var cmd = new SqlCommand("SELECT TOP 1 tsus_connection FROM Empresa", cn))
            {

                using (var dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        result = (dataReader["tsus_connection"].ToString());

                    }
                }
            }
            cn.Dispose();
            cn.Close();

            return result;

        }
        #endregion
    }
}
