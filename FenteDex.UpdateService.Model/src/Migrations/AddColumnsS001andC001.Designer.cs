namespace FenteDex.UpdateService.Model.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddColumnsS001andC001 : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddColumnsS001andC001));
        
        string IMigrationMetadata.Id {
            get { return "201510271746255_AddColumnsS001andC001"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
