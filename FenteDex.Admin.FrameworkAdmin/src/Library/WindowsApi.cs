using System.Net;
using System.Runtime.InteropServices;

namespace FenteDex.Admin.FrameworkAdmin.Library
{

    public static class WindowsApi
    {
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);




        //------------------------------------------------------------------
        //Expose the public methods
        //------------------------------------------------------------------
        public static bool IsHasInternetConnection()
        {
            //This call first will chech if a Internet connection is avaliable and if so
            //it will attempt a connection to Google's small test file
            try
            {
                // The local state check runs first, so no request is made when Windows reports no
                // connection.
                if (IsHasInternetConnection_CheckNet())
                {
                    using (WebClient wc = new WebClient())
                    {
                        // Opening the response is enough; its body is never read. Any exception,
                        // such as a DNS or timeout failure, yields false.
                        using (wc.OpenRead("http://google.com/generate_204"))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        //------------------------------------------------------------------
        //Methods used locally
        //------------------------------------------------------------------
        private static bool IsHasInternetConnection_CheckNet()
        {
            // Only the return value is used; the connection flags in Desc are discarded.
            return InternetGetConnectedState(out int Desc, 0);
        }


    }
}
