namespace FenteDex.UpdateService.Model.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class L003_TSPS_Log : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(L003_TSPS_Log));

        string IMigrationMetadata.Id
        {
            get { return "201511031747104_L003_TSPS_Log"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
