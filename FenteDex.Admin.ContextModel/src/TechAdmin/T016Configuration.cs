/*
 * Maps the T016_EmailsTitulos entity, with its e-mail and SMS columns, to its table through the
 * EF6 fluent API. Every text column is pinned to varchar(max) and every attachment column to
 * varbinary(max), so the schema EF expects has no length limits and holds text as non-Unicode.
 * Only the key and the two date columns, T016_Date and T016_DataEnvio, are required; every other
 * column accepts null.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{       
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    internal class T016Configuration : EntityTypeConfiguration<T016_EmailsTitulos>
    {
        public T016Configuration()
        {
            ToTable("T016_EmailsTitulos");
           
            //Primary Key
           HasKey(a => a.T016_ID);
            Property(a => a.T016_ID).HasColumnName(@"T016_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            // Optional gives a nullable column, and this class configures no relationship for
            // T003_ID.
            Property(a => a.T003_ID).HasColumnName(@"T003_ID").IsOptional();
            Property(a => a.T016_Date).HasColumnName(@"T016_Date").IsRequired();
            Property(a => a.T016_EmailDestinatario).HasColumnName(@"T016_EmailDestinatario").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_EmailEmitente).HasColumnName(@"T016_EmailEmitente").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_EmailAssunto).HasColumnName(@"T016_EmailAssunto").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_EmailNomeDisplay).HasColumnName(@"T016_EmailNomeDisplay").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_EmailCorpo).HasColumnName(@"T016_EmailCorpo").HasColumnType("varchar(max)").IsOptional();
            // Attachments are stored inline as binary columns, and the optional setting lets null
            // stand for a record without that attachment.
            Property(a => a.T016_EmailAnexoBoleto).HasColumnName(@"T016_EmailAnexoBoleto").HasColumnType("varbinary(max)").IsOptional();
            Property(a => a.T016_EmailAnexoNFSe).HasColumnName(@"T016_EmailAnexoNFSe").HasColumnType("varbinary(max)").IsOptional();
            Property(a => a.T016_SMSDestinatario).HasColumnName(@"T016_SMSDestinatario").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_SMSEmitente).HasColumnName(@"T016_SMSEmitente").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T016_SMSCorpo).HasColumnName(@"T016_SMSCorpo").HasColumnType("varchar(max)").IsOptional();
            // Required together with T016_Date, so EF validation stops a save unless both date
            // values are present.
            Property(a => a.T016_DataEnvio).HasColumnName(@"T016_DataEnvio").IsRequired();
            Property(a => a.T016_EmailAnexoAvisoBloqueio).HasColumnName(@"T016_EmailAnexoAvisoBloqueio").HasColumnType("varbinary(max)").IsOptional();
            Property(a => a.T016_EmailAnexoFatura).HasColumnName(@"T016_EmailAnexoFatura").HasColumnType("varbinary(max)").IsOptional();
        }
    }
}
