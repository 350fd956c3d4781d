using System.Reflection;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.Model;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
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
            SetBuild(controller, 1042);
            try
            {
                Assert.Throws<WrongSGVersionException>(() => controller.GetContextModel());
            }
            finally
            {
                SetBuild(controller, 1043);
            }

            using (var context = controller.GetContextModel())
                Assert.Equal("Posto Teste Ltda", context.Empresa.Single().RazaoSocial);
        }

        [Fact]
        public void SavedSettings_HoldTheDatabasePasswordEncrypted_AndTheNextStartReadsItBack()
        {
            var folder = Path.Combine(Path.GetTempPath(), "fentedex-007-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("CommonProgramFiles", folder);
            try
            {
                BaseController.SettingFileStatic = new FileSettings
                {
                    Cred_ServerName = "servidor-posto", Cred_Database = "BeltaDex", Cred_User = "sa", Cred_Password = "Senha#Posto1", Cred_UrlWs = ""
                };
                Assert.True(BaseController.SettingFile_Save());

                var file = File.ReadAllText(Directory.GetFiles(folder, "*.settings").Single());
                Assert.Contains("servidor-posto", file);
                Assert.DoesNotContain("Senha#Posto1", file);

                // A new start of the program has no settings in memory and reads the file.
                typeof(BaseController).GetField("_settingFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Assert.Equal("Senha#Posto1", BaseController.SettingFileStatic.Cred_Password);
                Assert.Contains("Password=Senha#Posto1;", new BaseController().ConnectionString);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void SetBuild(BaseController controller, int build)
        {
            using var context = new ContextModel(controller.ConnectionString);
            context.Empresa.Single().LastUpdate_ID = build;
            context.SaveChanges();
        }
    }
}
