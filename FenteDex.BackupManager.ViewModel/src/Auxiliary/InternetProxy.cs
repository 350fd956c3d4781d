/*
 * Supplies proxy settings to .NET web requests from a FileConfiguration, reloading it on every
 * proxy or credential lookup so changed stored values are picked up without recreating the object,
 * and it never bypasses any host.
 */
using System;
using System.Net;

namespace FenteDex.BackupManager.ViewModel.Auxiliary
{
    public class InternetProxy : IWebProxy
    {
        #region Atributos
        FileConfiguration _fileConfiguration;
        #endregion Atributos

        #region Constructor
        public InternetProxy(FileConfiguration fileConfiguration)
        {
            _fileConfiguration = fileConfiguration;
            _fileConfiguration.Load();
        }
        #endregion Constructor

        #region IWebProxy Members

        public Uri GetProxy(Uri destination)
        {
            _fileConfiguration.Load();
            if (!string.IsNullOrEmpty(_fileConfiguration.Proxy))
                return new Uri($"{_fileConfiguration.Proxy}:{_fileConfiguration.ProxyPort}");
            else //retorna uri padão de internet do windows
                return ((WebProxy)WebRequest.DefaultWebProxy.GetFieldValue("webProxy")).Address;
        }

        public bool IsBypassed(Uri host)
        {
            return false;
        }

        public ICredentials Credentials
        {
            get
            {
                _fileConfiguration.Load();
                return new NetworkCredential(_fileConfiguration.ProxyUser, _fileConfiguration.ProxyPass);
            }
            set { }
        }
        #endregion IWebProxy Members
    }
}
