namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class S020_Changes1 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(S020_Changes1));
        
        string IMigrationMetadata.Id
        {
            get { return "201806121050462_S020_Changes1"; }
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
