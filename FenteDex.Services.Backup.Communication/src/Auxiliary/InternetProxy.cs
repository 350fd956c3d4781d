using System;
using System.Net;
using FenteDex.Framework.CommonsBase;

namespace FenteDex.Services.Backup.Communication.Auxiliary
{
    public class InternetProxy : IWebProxy
    {
        public InternetProxy() { }

        /// <summary>
        /// Get the proxy configured in the algorithm
        /// <para>if you do not have proxy configured, the system default proxy address is used</para>
        /// </summary>
        /// <param name="destination"></param>
        /// <returns></returns>
        public Uri GetProxy(Uri destination)
        {
            if (BaseController.SettingFileStatic.Config_Bkp_UseProxy)
                return new Uri($"{BaseController.SettingFileStatic.Config_Bkp_Proxy}:{BaseController.SettingFileStatic.Config_Bkp_ProxyPort}");

            var proxyDefault = WebRequest.DefaultWebProxy;
            // Reads the private "webProxy" field by reflection (.NET Framework layout of the
            // default proxy); where the runtime has no such field, the default proxy answers.
            return ((WebProxy)Extensions.GetFieldValue<IWebProxy>(proxyDefault, "webProxy"))?.Address ?? proxyDefault?.GetProxy(destination);
        }

        public bool IsBypassed(Uri host)
        {
            // Every host goes through the proxy, localhost included.
            return false; // not bypassing proxy for localhost
        }

        public ICredentials Credentials
        {
            // A new credential is built from the settings on each read, and assignments are
            // ignored.
            get 
            {
                return new NetworkCredential(BaseController.SettingFileStatic.Config_Bkp_ProxyUser, BaseController.SettingFileStatic.Config_Bkp_ProxyPass);
            }
            set { }
        }
    }
}
