using System;
using System.IO;
using System.Linq;
using FenteDex.Framework.Infra.Security;
using FenteDex.Update.Client.Model;

// The entry program stands in for 005's exe, whose GuidAttribute is the product id the service registers.
[assembly: System.Runtime.InteropServices.Guid("27126724-e603-4579-949b-c86543996380")]

namespace FenteDex.Update.Client.ViewModel.Tests
{
    /// <summary>
    /// An application domain whose entry program is this test assembly, as 005's exe is for the service:
    /// Settings (BaseSettings) keeps its file beside the entry program, and the test host has none.
    /// One domain serves all the tests: Mono aborts when EF builds a model in a second domain after
    /// the first was unloaded.
    /// </summary>
    public sealed class ProgramDomain : IDisposable
    {
        readonly AppDomain _domain;

        public ProgramDomain()
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            _domain = AppDomain.CreateDomain("FenteDex.UpdateService", null, new AppDomainSetup
            {
                ApplicationBase = bin,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            });
            _domain.ExecuteAssembly(Path.Combine(bin, Path.GetFileName(typeof(ProgramDomain).Assembly.Location)));
        }

        public Station Station => (Station)_domain.CreateInstanceAndUnwrap(typeof(Station).Assembly.FullName, typeof(Station).FullName);

        public void Dispose()
        {
            AppDomain.Unload(_domain);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.settings")) File.Delete(file);
        }

        static void Main()
        {
            // Linux has no CommonProgramFiles; Settings looks there for an older settings file.
            Environment.SetEnvironmentVariable("CommonProgramFiles", Path.GetTempPath());
        }
    }

    /// <summary>The update client's own classes, run inside the program domain.</summary>
    public sealed class Station : MarshalByRefObject
    {
        /// <summary>What the configuration screen saves (ConfigController.Save) before the service starts.</summary>
        public void Configure(string serverName, string pwd, string catalogs, string serverUri)
        {
            var config = new ConfigController();
            config.Settings.ServerName = serverName;
            config.Settings.UserId = "sa";
            config.Settings.Pwd = pwd;
            config.Settings.InitialCatalog_TS = catalogs;
            config.Settings.ServerUri = serverUri;
            config.Save.Execute(null);
        }

        /// <summary>The settings as the next start loads them: ServerName, decrypted Pwd, stored Pwd, InitialCatalog, InitialCatalog_TS, ServerUri.</summary>
        public string[] LoadedSettings()
        {
            var settings = new ConfigController().Settings;
            return new[] { settings.ServerName, Cripto.DoDecryption(settings.Pwd), settings.Pwd, settings.InitialCatalog, settings.InitialCatalog_TS, settings.ServerUri };
        }

        /// <summary>The service's start (Initialize: the local update store on the configured server, created by the
        /// scheduler's own initializer) and one run of its download job.</summary>
        public void DoWork()
        {
            var scheduler = new UpdateScheduler();
            scheduler.Initialize();
            scheduler.DoWork(null);
        }

        /// <summary>One run of the service's registration job (every minute in the service).</summary>
        public void UpdateInfoServices() => new UpdateScheduler().UpdateInfoServices(null);

        /// <summary>The stored attachment of the release, null when the release is not stored.</summary>
        public byte[] StoredAttachment(Guid releaseId)
        {
            using (var db = new DbModel())
                return db.S001_Releases.Where(r => r.S001_Id == releaseId).SelectMany(r => r.S002_Releases_Attachments)
                    .Select(a => a.S002_Attachment).FirstOrDefault();
        }
    }
}
