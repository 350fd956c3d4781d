namespace FenteDex.Framework.Automacao;

using System.IO;

using FenteDex.Framework.InfraStandard.Commons;

/// <summary>
/// Base of the controller links: keeps a text log of every command sent and the reply received.
/// </summary>
public abstract class Base
{
    private static readonly object _LockLog = new object();

    /// <summary>
    /// Appends one line per exchange to EventsLogs\ddMMyyyy\AUTOMACAO.log, the reply last, so a
    /// line of this log can be replayed as a fueling read (Automacao_Svc.AbastecimentoLog).
    /// </summary>
    protected void WriteLogTxt(string command, string retorno)
    {
        try
        {
            string path = Path.Combine(Utility_Events.PathLogs, DateTime.Now.ToString("ddMMyyyy"));
            Directory.CreateDirectory(path);

            lock (_LockLog)
                File.AppendAllText(Path.Combine(path, "AUTOMACAO.log"), $"{DateTime.Now:dd/MM/yyyy HH:mm:ss} {command} {retorno}{Environment.NewLine}");
        }
        catch (IOException)
        {
            // A log that cannot be written must not break the exchange with the controller.
        }
    }
}
