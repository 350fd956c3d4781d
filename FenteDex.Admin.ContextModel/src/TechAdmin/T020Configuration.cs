/*
 * Maps the T020_Ligacoes entity to its table through the EF6 fluent API. No column types are
 * given, so its strings take the provider's default text type, and EF validation rejects any value
 * longer than its HasMaxLength limit when saving. The key, both C003 ids, the contact name, the
 * timestamp, the reason and the status are required.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{       
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    internal class T020Configuration : EntityTypeConfiguration<T020_Ligacoes>
    {
        public T020Configuration()
        {
            ToTable("T020_Ligacoes");
           
            //Primary Key
           HasKey(a => a.T020_ID);
            Property(a => a.T020_ID).HasColumnName(@"T020_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C003_ID_Cliente).HasColumnName(@"C003_ID_Cliente").IsRequired();
            Property(a => a.C003_ID_Usuario).HasColumnName(@"C003_ID_Usuario").IsRequired();
            Property(a => a.T020_ContatoNome).HasColumnName(@"T020_ContatoNome").HasMaxLength(50).IsRequired();
            Property(a => a.T020_DataHora).HasColumnName(@"T020_DataHora").IsRequired();
            Property(a => a.T020_MotivoLigacao).HasColumnName(@"T020_MotivoLigacao").HasMaxLength(1000).IsRequired();
            Property(a => a.T020_Observacao).HasColumnName(@"T020_Observacao").HasMaxLength(4000).IsOptional();
            Property(a => a.T020_PendenciaSolucionada).HasColumnName(@"T020_PendenciaSolucionada").HasMaxLength(4000).IsOptional();
            // Length 1 limits the status to one character, so a value such as "AB" fails
            // validation before it reaches the database.
            Property(a => a.T020_Status).HasColumnName(@"T020_Status").HasMaxLength(1).IsRequired();
            
        }
    }
}
