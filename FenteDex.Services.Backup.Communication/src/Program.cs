using System;
using System.Threading;

namespace FenteDex.Services.Backup.Communication {
    /// <summary>
    /// Service host of the backup manager: builds the Manager on the settings file and runs its
    /// four timers until the process is stopped (Ctrl+C).
    /// </summary>
    public static class Program {
        public static void Main() {
            var manager = new Manager();
            using var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };

            manager.StartTask();
            Console.WriteLine("Backup manager started");
            stop.Wait();
            manager.StopTask();
        }
    }
}
