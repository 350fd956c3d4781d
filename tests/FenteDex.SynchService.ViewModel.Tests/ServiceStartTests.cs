using System;
using System.Threading.Tasks;
using FenteDex.Framework.Infra.Security;
using FenteDex.SynchService.Service;
using FenteDex.SynchService.ViewModel.Properties;
using Xunit;

namespace FenteDex.SynchService.ViewModel.Tests
{
    /// <summary>The sync service's start (FenteDex.SynchService.Service) on a station whose database is not there.</summary>
    [Collection("Station")]
    public class ServiceStartTests
    {
        readonly Station _station;

        public ServiceStartTests(Station station) => _station = station;

        sealed class Service : ServicoThread
        {
            public void Start() => OnStart(new string[0]);
        }

        [Fact]
        public void A_start_whose_initialization_fails_is_reported_as_failed()
        {
            var settings = CommonFile.Default;
            settings.Credential_Server = "127.0.0.1," + _station.Server.Port;
            settings.Credential_UserId = "sa";
            settings.Credential_Password = Cripto.DoEncryption("stub");
            settings.Credential_DataBase = "NoSuchDatabase";
            try
            {
                var service = new Service();
                var start = Task.Run(() => service.Start());

                // A failed start ends with its error and is not held by a message box.
                Assert.Equal(0, Task.WaitAny(new Task[] { start }, TimeSpan.FromSeconds(60)));
                Assert.True(start.IsFaulted);
                Assert.Equal(1, service.ExitCode);
            }
            finally
            {
                settings.Reload();
                _station.UseDatabase("BeltaDex");
            }
        }
    }
}
