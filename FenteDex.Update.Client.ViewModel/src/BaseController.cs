/*
 * Gives the update client's controllers shared settings, a database context and service connection
 * details. The constructor loads Settings first, and every other member reads from it. dbContext
 * and ServiceInfo are created on first use and kept for the controller's lifetime, while
 * ConnectionString is rebuilt on each read. Initialize writes the loaded values into the
 * UpdateModel connection string in the config file.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.ServicesInfo;
using FenteDex.Update.Client.Model;

namespace FenteDex.Update.Client.ViewModel
{
    public abstract class BaseController
    {
        protected DbModel _dbContext;
        protected ServiceInfo _serviceinfo;

        /// <summary>
        /// Creates one DbModel per controller on first read and reuses it. Database.CommandTimeout
        /// is in seconds, so each command may run up to three minutes.
        /// </summary>
        protected DbModel dbContext
        {
            get
            {
                if (_dbContext == null)
                {
                    _dbContext = new DbModel();
                    _dbContext.Database.CommandTimeout = 180;
                }

                return _dbContext;
            }
        }

        protected EventLog LogEventos { get; set; }
        protected const string LOG_NAME = "US - FenteDex";
        protected const string LOG_SOURCE = "Update Service";
        protected const int CONST_CurrentServiceBuild = 1;


        /// <summary>
        /// Builds one connection string per catalog named in InitialCatalog_TS and drops empty
        /// entries, so "A;;B;" gives two strings, one for A and one for B. Server, user and the
        /// decrypted password are the same in each.
        /// </summary>
        protected List<string> ConnectionString
        {
            get
            {
                return Settings.InitialCatalog_TS.Split(';')
                        .Where(item => !string.IsNullOrEmpty(item))
                        .Select(item => "data source=" + Settings.ServerName + ";" +
                                    "user id=" + Settings.UserId + ";" +
                                    "password =" + Cripto.DoDecryption(Settings.Pwd) + ";" +
                                    "initial catalog=" + item + ";" +
                                    "persist security info=True;" +
                                    "MultipleActiveResultSets =True;" +
                                    "App=TSUS")
                        .ToList();
            }
        }

        /// <summary>
        /// Created once, from the ServerUri and connection strings current at first read. Later
        /// changes to Settings do not reach the cached instance.
        /// </summary>
        protected ServiceInfo ServiceInfo => _serviceinfo
                                             ?? (_serviceinfo = new ServiceInfo(Settings.ServerUri, "US",
                                                 LOG_NAME,
                                                 ConnectionString, ""));

        public Settings Settings { get; private set; }

        protected BaseController()
        {
            Settings = new Settings();
            Settings.Load();
        }

        /// <summary>
        /// Gives the encrypted form of a password passed in either form. If decryption throws, the
        /// input is taken as plain text. Otherwise the decrypted value is encrypted again, so an
        /// encrypted input is not encrypted twice.
        /// </summary>
        private string EncryptPwd(string pwd)
        {
            var plainPwd = string.Empty;

            try
            {
                plainPwd = Cripto.DoDecryption(pwd);
            }
            catch
            {
                plainPwd = pwd;
            }

            return Cripto.DoEncryption(plainPwd);
        }

      

        /// <summary>
        /// Splits the named entry on double quotes and treats any piece containing "data source" as
        /// the provider string. That piece is split on semicolons, and each pair keeps its key (the
        /// text before '=') while its value is replaced. Keys match by substring in this order:
        /// data source, user id, password, initial catalog. Other pairs are copied unchanged. It
        /// throws if no entry named section exists.
        /// </summary>
        private void UpdateConfiguration(string section, string datasource, string userid, string pwd,
            string initialcatalog)
        {
            var output = new List<string>();
            var connectiontring = new List<string>();
            var currentConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            var connectionStringSection = currentConfig.ConnectionStrings.ConnectionStrings[section];
            var constent = connectionStringSection.ConnectionString.Split('"');

            // Empty pieces are kept as they are, so a quote at the very start or end of the entry
            // is written back.
            foreach (var item in constent)
            {
                if (string.IsNullOrEmpty(item))
                {
                    connectiontring.Add(item);
                    continue;
                }

                if (item.Contains("data source"))
                {
                    foreach (var keyValue in item.Split(';'))
                    {
                        if (keyValue.Contains("data source"))
                            output.Add(string.Format("{0}={1}", keyValue.Split('=')[0], datasource));
                        else if (keyValue.Contains("user id"))
                            output.Add(string.Format("{0}={1}", keyValue.Split('=')[0], userid));
                        else if (keyValue.Contains("password"))
                            output.Add(string.Format("{0}={1}", keyValue.Split('=')[0], pwd));
                        else if (keyValue.Contains("initial catalog"))
                            output.Add(string.Format("{0}={1}", keyValue.Split('=')[0], initialcatalog));
                        else
                            output.Add(string.Format("{0}", keyValue));
                    }

                    connectiontring.Add(string.Join(";", output));
                }
                else
                    connectiontring.Add(item);
            }

            connectionStringSection.ConnectionString = string.Join("\"", connectiontring);

            // Saving the modified sections and then refreshing connectionStrings makes
            // ConfigurationManager return the new value on its next read.
            currentConfig.Save(System.Configuration.ConfigurationSaveMode.Modified);

            System.Configuration.ConfigurationManager.RefreshSection("connectionStrings");

            // Mono's RefreshSection does not reload the saved file; there the loaded entry is not
            // read-only and takes the new value in place.
            var loaded = System.Configuration.ConfigurationManager.ConnectionStrings[section];
            if (!loaded.IsReadOnly())
                loaded.ConnectionString = connectionStringSection.ConnectionString;
        }

        public virtual void Initialize()
        {
            // The decrypted password is written here, with the single InitialCatalog name rather
            // than the InitialCatalog_TS list.
            UpdateConfiguration("UpdateModel", Settings.ServerName, Settings.UserId,
                Cripto.DoDecryption(Settings.Pwd),
                Settings.InitialCatalog);
        }
    }
}
