/*
 * Starts the process as a Windows service hosting one Service instance.
 */
using System.ServiceProcess;

namespace FenteDex.Admin.Notifiers
{
    internal static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new Service() });
        }
    }
}
