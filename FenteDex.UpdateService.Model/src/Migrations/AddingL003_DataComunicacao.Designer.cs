namespace FenteDex.UpdateService.Model.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddingL003_DataComunicacao : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddingL003_DataComunicacao));

        string IMigrationMetadata.Id
        {
            get { return "201511041832183_AddingL003_DataComunicacao"; }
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
