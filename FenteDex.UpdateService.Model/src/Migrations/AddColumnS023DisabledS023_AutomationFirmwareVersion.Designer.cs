namespace FenteDex.UpdateService.Model.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddColumnS023DisabledS023_AutomationFirmwareVersion : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddColumnS023DisabledS023_AutomationFirmwareVersion));
        
        string IMigrationMetadata.Id
        {
            get { return "202110011349495_AddColumnS023DisabledS023_AutomationFirmwareVersion"; }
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
