namespace FenteDex.UpdateService.Model.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddedS017S018C021C022C023C024C025C026 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedS017S018C021C022C023C024C025C026));
        
        string IMigrationMetadata.Id
        {
            get { return "201703081304501_AddedS017S018C021C022C023C024C025C026"; }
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
