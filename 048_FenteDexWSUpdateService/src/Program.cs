using System;
using System.Configuration;
using System.ServiceModel.Web;
using System.Threading;

namespace FenteDex.WS.UpdateService
{
    /// <summary>
    /// Self-host of the service (in production IIS hosts it through Service.svc): the REST endpoints
    /// on the base address given as first argument, else the BaseAddress setting of App.config.
    /// </summary>
    public static class Program
    {
        public static WebServiceHost Start(Uri baseAddress)
        {
            var host = new WebServiceHost(typeof(Service), baseAddress);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            var baseAddress = new Uri(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["BaseAddress"]);
            using (var host = Start(baseAddress))
            {
                Console.WriteLine("listening on " + baseAddress);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
                host.Close();
            }
        }
    }
}
