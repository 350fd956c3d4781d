/*
 * These are integration tests of BaseController. The database tests run on the shared
 * StationDatabase fixture, and the settings tests use settings files in throwaway folders.
 * BaseController.SettingFileStatic is static, so each database test calls UseSettings first to
 * point it back at the fixture's server. The settings tests set CommonProgramFiles to a new
 * folder. They then clear the private static _settingFile by reflection, so the next access reads
 * the file again, as a fresh program start would.
 */
using System.Reflection;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    /// <summary>
    /// Every class in this collection shares one StationDatabase. Because parallel runs are
    /// disabled for the assembly, they also run one at a time.
    /// </summary>
    [Collection("StationDatabase")]
    public class BaseControllerTests
    {
        private readonly StationDatabase _database;

        public BaseControllerTests(StationDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void GetContextModel_RefusesADatabaseOlderThanBuild1043()
        {
            _database.UseSettings();
            var controller = new BaseController();
            // The fixture seeds build 1043, so 1042 is one build too old.
            SetBuild(controller, 1042);
            try
            {
                Assert.Throws<WrongSGVersionException>(() => controller.GetContextModel());
            }
            finally
            {
                // This runs in finally so that a failing assertion still puts the row back to
                // 1043. The next line and other tests need GetContextModel to accept the database.
                SetBuild(controller, 1043);
            }

            using (var context = controller.GetContextModel())
                Assert.Equal("Posto Teste Ltda", context.Empresa.Single().RazaoSocial);
        }

        [Fact]
        public void ServiceHeartbeat_WritesTheServiceRowOfThisStation()
        {
            _database.UseSettings();

            // Service_SuperManager is stored under the service name "FenteDex.SuperManager", as
            // the query below checks.
            new BaseController().Service_SetServiceInfoDB(enum_ServiceOrApp.Service_SuperManager);

            using (var context = new BaseController().GetContextModel())
            {
                var row = context.S043_Servicos.Single(s => s.S043_Servico == "FenteDex.SuperManager");
                // Comparing a tuple checks the station name and the active flag in one assert.
                Assert.Equal((Environment.MachineName, false), (row.S043_Estacao, row.S043_IsDesativado));
                Assert.NotNull(row.S043_UltimaComunicacao);
            }
        }

        [Fact]
        public void ServiceHeartbeat_TakesTheServiceOverFromAStationWhoseServiceWasStopped()
        {
            _database.UseSettings();
            using (var context = new BaseController().GetContextModel())
            {
                // Service_Stop on the other station cleared its last contact.
                context.S043_Servicos.Add(new S043_Servicos { S043_Servico = "FenteDex.DFe", S043_Estacao = "OUTRO-CAIXA", S043_Versao = "1.0.0.0" });
                context.SaveChanges();
            }

            new BaseController().Service_SetServiceInfoDB(enum_ServiceOrApp.Service_DFe);

            using (var context = new BaseController().GetContextModel())
            {
                var rows = context.S043_Servicos.Where(s => s.S043_Servico == "FenteDex.DFe").ToList();
                // After the heartbeat, the other station's row is deactivated and carries the
                // pending command "P". This station gets its own active row.
                Assert.Equal((true, "P"), rows.Where(r => r.S043_Estacao == "OUTRO-CAIXA").Select(r => (r.S043_IsDesativado, r.S043_ComandoPendente)).Single());
                Assert.False(rows.Single(r => r.S043_Estacao == Environment.MachineName).S043_IsDesativado);
            }
        }

        [Fact]
        public void SavedSettings_HoldTheDatabasePasswordEncrypted_AndTheNextStartReadsItBack()
        {
            InNewSettingsFolder(folder =>
            {
                // The station starts with no settings file: the program's defaults are loaded,
                // the credentials typed in and saved.
                NewStart();
                // After NewStart, SettingFileStatic reads the folder again. With no file there, it
                // returns the defaults.
                var settings = BaseController.SettingFileStatic;
                settings.Cred_ServerName = "servidor-posto";
                settings.Cred_Password = "Senha#Posto1";
                Assert.True(BaseController.SettingFile_Save());

                // Single() also checks that a save writes exactly one .settings file.
                var file = File.ReadAllText(Directory.GetFiles(folder, "*.settings").Single());
                Assert.Contains("servidor-posto", file);
                // The password is not stored as plain text, yet the next start reads it back.
                Assert.DoesNotContain("Senha#Posto1", file);

                NewStart();
                Assert.Equal("Senha#Posto1", BaseController.SettingFileStatic.Cred_Password);
                // The connection string is built from the reloaded settings, with the password
                // decrypted.
                Assert.Contains("Password=Senha#Posto1;", new BaseController().ConnectionString);
            });
        }

        /// <summary>
        /// A save names the section its window or service edits (the SAT and certificate tools
        /// DFe, the backup forms Backup, the pump service SuperManager, the main window All): that
        /// section is in the file after a new start, and another section's edits are not.
        /// </summary>
        [Theory]
        [InlineData(enum_ServiceOrApp.Service_DFe, true, false, false)]
        [InlineData(enum_ServiceOrApp.Service_Backup, false, true, false)]
        [InlineData(enum_ServiceOrApp.Service_SuperManager, false, false, true)]
        [InlineData(enum_ServiceOrApp.All, true, true, true)]
        public void SettingFile_Save_WritesTheSectionItNames(enum_ServiceOrApp section, bool dfe, bool backup, bool superManager)
        {
            InNewSettingsFolder(_ =>
            {
                NewStart();
                var settings = BaseController.SettingFileStatic;
                // Every value includes the section name. A value from another case or another
                // section can therefore never match by accident.
                settings.Config_Dfe_PastaXml = "/dados/xml/" + section;
                settings.Config_Bkp_CompanyName = "Posto " + section;
                // The enum's number, as minutes, makes the time different for each case.
                settings.Config_SuperManager_Ctrl_DtUltSync = new DateTime(2024, 3, 15).AddMinutes((int)section);
                Assert.True(BaseController.SettingFile_Save(section));

                NewStart();
                settings = BaseController.SettingFileStatic;
                // Only the fields of the named section (all three for All) keep their edited
                // values after a restart.
                Assert.Equal(dfe, settings.Config_Dfe_PastaXml == "/dados/xml/" + section);
                Assert.Equal(backup, settings.Config_Bkp_CompanyName == "Posto " + section);
                Assert.Equal(superManager, settings.Config_SuperManager_Ctrl_DtUltSync == new DateTime(2024, 3, 15).AddMinutes((int)section));
            });
        }

        /// <summary>The program's settings file in an empty folder of its own.</summary>
        private static void InNewSettingsFolder(Action<string> test)
        {
            var folder = Path.Combine(Path.GetTempPath(), "fentedex-007-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The settings file is looked up under this variable, so the test finds it in this
            // folder.
            Environment.SetEnvironmentVariable("CommonProgramFiles", folder);
            try
            {
                test(folder);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A new start of the program: no settings in memory, so they are read again.</summary>
        private static void NewStart()
        {
            // Nulling the private static field empties the settings cache. Renaming the field
            // would make GetField return null and throw here.
            typeof(BaseController).GetField("_settingFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static void SetBuild(BaseController controller, int build)
        {
            // The context is opened directly, not through GetContextModel, so the build can still
            // be changed while the version check would refuse it.
            using var context = new ContextModel(controller.ConnectionString);
            context.Empresa.Single().LastUpdate_ID = build;
            context.SaveChanges();
        }
    }
}
