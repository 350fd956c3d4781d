using FenteDex.Services.Dfe.Communication;

namespace FenteDex.Services.Dfe.Communication.Host
{
    /// <summary>
    /// The DFe service: one Manager polls the request queue (T008) and processes NF-e, NFC-e,
    /// CT-e and MDF-e requests; started with --sat it handles the SAT (CF-e) requests instead.
    /// It runs until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var manager = new Manager(args.Contains("--sat"));
            manager.StartTask();
            Console.WriteLine("DFe service started");
            AppDomain.CurrentDomain.ProcessExit += (_, _) => manager.StopTask();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
