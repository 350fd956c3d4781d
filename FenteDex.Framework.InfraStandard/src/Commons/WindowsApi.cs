/*
 * Reports internet access only when the WinINet connection state says a link exists and an HTTP
 * request to a public connectivity-check address then opens; any exception counts as no
 * connection.
 */
using System.Runtime.InteropServices;
using System.Net;

namespace FenteDex.Framework.InfraStandard.Commons
{
    public static class WindowsApi 
    {
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int description, int reservedValue);

        #region Methods

        /// <summary>
        /// Verifica se tem conexão com a internet
        /// </summary>
        public static bool IsHasInternetConnection()
        {
            try
            {
                if (!IsHasInternetConnection_CheckNet())
                    return false;

                // Opening the response is enough; the body is never read, and disposal closes it.
                using (var client = new WebClient())
                using (client.OpenRead("http://google.com/generate_204"))
                    return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Verifica se tem pelo menos um conexão
        /// </summary>
        static bool IsHasInternetConnection_CheckNet()
        {
            int desc;
            // The reserved argument must be 0; the returned flags are discarded.
            return InternetGetConnectedState(out desc, 0);
        }

        #endregion
    }
}
