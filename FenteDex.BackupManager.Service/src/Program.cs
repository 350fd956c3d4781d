/*
 * Starts the process as a Windows service host running a single Service instance until it is
 * stopped.
 */
using System.ServiceProcess;

namespace FenteDex.BackupManager.Service
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[]
            { 
                new Service()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
