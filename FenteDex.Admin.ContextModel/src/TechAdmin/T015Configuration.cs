/*
 * Maps the T015_SolicitacoesAnexo entity to its table through the EF6 fluent API, and takes effect
 * once an instance is added to a model builder's configurations.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{       
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    internal class T015Configuration : EntityTypeConfiguration<T015_SolicitacoesAnexo>
    {
        public T015Configuration()
        {
            ToTable("T015_SolicitacoesAnexo");
           
            //Primary Key
           HasKey(a => a.T015_ID);
            // Identity means the database assigns the key on insert, and EF reads the value back
            // after saving.
            Property(a => a.T015_ID).HasColumnName(@"T015_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.T013_ID).HasColumnName(@"T013_ID").IsRequired();
            Property(a => a.T015_Path).HasColumnName(@"T015_Path").HasColumnType("varchar(max)").IsRequired();
            
        }
    }
}
