using System;
using System.IO;
using FenteDex.Tests;

namespace FenteDex.Admin.Notifiers.Tests
{
    /// <summary>
    /// The notifier exe run in an application domain of its own, as mono-service runs it: its Main returns
    /// at once outside mono-service, and the domain keeps it as entry assembly, beside which the service
    /// reads its settings file. Its config is the tests' one with the database, the mail server and LogMeIn
    /// Rescue at the stand-ins' ports (the back-office database is created first). One domain serves all the
    /// tests (Mono unloads domains poorly); the SMTP stand-in's certificate is trusted there, and its culture
    /// is pt-BR (LogMeIn reports are asked with day-first dates).
    /// </summary>
    public sealed class ServiceDomain : IDisposable
    {
        readonly string _config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
        readonly TechAdminDb _db = new TechAdminDb();
        public StubProcess Smtp { get; } = new StubProcess("Smtp");
        public StubProcess LogMeIn { get; } = new StubProcess("LogMeIn");
        public AppDomain Domain { get; }

        public ServiceDomain()
        {
            var sqlPort = _db.Server.Port;
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(_config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("data source=127.0.0.1;", $"data source=127.0.0.1,{sqlPort};").Replace("{smtp}", Smtp.Port.ToString())
                .Replace("{logmein}", LogMeIn.Port.ToString()));
            Domain = AppDomain.CreateDomain("notifier", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = _config });
            Domain.ExecuteAssembly(Path.Combine(bin, "FenteDex.Admin.Notifiers.exe"));
            Domain.DoCallBack(() =>
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            });
        }

        public void Dispose()
        {
            AppDomain.Unload(Domain);
            File.Delete(_config);
            Smtp.Dispose();
            LogMeIn.Dispose();
            _db.Dispose();
        }
    }
}
