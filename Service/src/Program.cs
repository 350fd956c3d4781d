using System.ServiceProcess;

namespace Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Blocks until the service stops, and only works when the Service Control Manager
            // starts the process.
            ServiceBase.Run(new ServiceBase[]
            {
                new Service()
            });
        }
    }
}
