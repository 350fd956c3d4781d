namespace FenteDex.Services.SuperManager.Communication;

/// <summary>
/// Service host of the SuperManager: builds the Manager on the station database named in the
/// settings file and runs its 100 ms loop until the process is stopped (Ctrl+C).
/// </summary>
public static class Program
{
    public static void Main()
    {
        var manager = new Manager();
        using var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };

        manager.StartTask();
        Console.WriteLine("SuperManager started");
        stop.Wait();
        manager.StopTask();
    }
}
