using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.ServicesInfo;
using FenteDex.SynchService.ViewModel.Properties;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// What the manager and the settings view models share: the settings, the local connection
    /// string and the event log of the service.
    /// </summary>
    public class Base : ViewModelBase
    {
        /// <summary>Separator of the key lists written to the id files.</summary>
        public static readonly string ConstDelSynch = ";";

        /// <summary>Summary of the last runs, shown by the view and written to the log file.</summary>
        public static List<objResumeSynch> ResumeSynch = new List<objResumeSynch>();

        public const string ConstNameLogInf = "SS - FenteDex";
        public const string ConstNameService = "ServicoThread";
        public const string ConstConnName = "DBModel";

        protected ServiceInfo serviceInfo;

        private EventLog _log;

        public Base()
        {
            FileCommon = new SettingConfig_SS(CommonFile.Default);
        }

        public SettingConfig_SS FileCommon { get; set; }

        /// <summary>Connection string of the local BeltaDex database, built by ChangeStringConection.</summary>
        public string ConnectionStr { get; set; }

        /// <summary>
        /// Mouse cursor of the settings window (a System.Windows.Input.Cursor). Typed object so that the
        /// service, which has no WPF under Mono, can load this class.
        /// </summary>
        public object Cursor { get; set; }

        public EventLog Log
        {
            get
            {
                if (_log == null)
                {
                    if (!EventLog.Exists(ConstNameLogInf))
                        EventLog.CreateEventSource(new EventSourceCreationData("TS - Synch Service", ConstNameLogInf));

                    _log = new EventLog(ConstNameLogInf, Environment.MachineName, "TS - Synch Service");
                }
                return _log;
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Builds the local connection string from the Credential settings (password decrypted) and
        /// points the DBModel entry of the configuration at it.
        /// </summary>
        public void ChangeStringConection()
        {
            string password;
            try
            {
                password = Cripto.DoDecryption(FileCommon.CredentialPassword);
            }
            catch (Exception)
            {
                password = FileCommon.CredentialPassword;
            }

            ConnectionStr = new SqlConnectionStringBuilder
            {
                DataSource = FileCommon.CredentialServer,
                InitialCatalog = FileCommon.CredentialDataBase,
                UserID = FileCommon.CredentialUserId,
                Password = password,
                MultipleActiveResultSets = true,
                ApplicationName = "FenteDex.SynchService"
            }.ConnectionString;

            var loaded = ConfigurationManager.ConnectionStrings[ConstConnName];
            if (loaded != null && !loaded.IsReadOnly())
            {
                // Mono does not lock the loaded entry; there it takes the new value in place.
                loaded.ConnectionString = ConnectionStr;
                return;
            }

            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var entry = config.ConnectionStrings.ConnectionStrings[ConstConnName];
            if (entry == null)
                config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(ConstConnName, ConnectionStr, "System.Data.SqlClient"));
            else
                entry.ConnectionString = ConnectionStr;

            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("connectionStrings");
        }
    }
}
