using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.UpdateService;
using FenteDex.Update.Client.Model;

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

        static void Main(string[] args)
        {
            // Started with an argument, this program is the installer of a release (SelftUpdate runs it with the
            // release's command line): it notes the run in the named file.
            if (args.Length > 0)
            {
                File.AppendAllText(args[0], "installed\n");
                return;
            }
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

        /// <summary>The service's start (Initialize) with a stored release of this program whose installer is this
        /// program, then one run of the self-update (the tick of SelftUpdate's timer).</summary>
        public void SelfUpdate(string version, string installedMark)
        {
            var scheduler = new UpdateScheduler();
            scheduler.Initialize();
            var entry = Assembly.GetEntryAssembly();
            var productId = Guid.Parse(entry.GetCustomAttribute<GuidAttribute>().Value);
            using (var db = new DbModel())
            {
                db.S001_Releases.RemoveRange(db.S001_Releases.Where(r => r.S001_ProductId == productId));
                var release = new S001_Release { S001_Id = Guid.NewGuid(), S001_ProductId = productId, S001_Version = version, S001_Build = 1, S001_DeliveryDate = DateTime.Now };
                release.S002_Releases_Attachments.Add(new S002_ReleasesAttachment
                {
                    S002_Id = 1, S002_Name = "setup.exe", S002_AttachmentMD5 = "md5", S002_IsExecutable = true, S002_Attachment = File.ReadAllBytes(entry.Location), S002_CommandLine = installedMark
                });
                db.S001_Releases.Add(release);
                db.SaveChanges();
            }

            var selfUpdate = typeof(UpdateScheduler).GetField("_selfUpdate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scheduler);
            typeof(SelftUpdate).GetMethod("DoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(selfUpdate, new object[] { null });
        }

        /// <summary>The stored attachment of the release, null when the release is not stored.</summary>
        public byte[] StoredAttachment(Guid releaseId)
        {
            using (var db = new DbModel())
                return db.S001_Releases.Where(r => r.S001_Id == releaseId).SelectMany(r => r.S002_Releases_Attachments)
                    .Select(a => a.S002_Attachment).FirstOrDefault();
        }
    }
}
