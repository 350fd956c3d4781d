namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class S020 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(S020));
        
        string IMigrationMetadata.Id
        {
            get { return "201805101856069_S020"; }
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
