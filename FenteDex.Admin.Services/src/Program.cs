using System.ServiceProcess;

namespace FenteDex.Admin.Services
{
    internal static class Program
    {
        /// <summary>
        /// O ponto de entrada principal para o aplicativo.
        /// </summary>
        private static void Main()
        {
            // Runs as a Windows service; this single Service instance owns every timer.
            ServiceBase.Run(new ServiceBase[]
            {
                new Service()
            });
        }
    }
}
