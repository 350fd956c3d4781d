/*
 * Entity Framework 6 fluent mapping that binds C031_MensagensMarketing to the table of the same
 * name. It sets each column's name, length and nullability, makes C031_ID a database-generated
 * key, and links each C031 row to its C032_MovimentoMarketing rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C031Configuration : EntityTypeConfiguration<C031_MensagensMarketing>
    {
        public C031Configuration()
        {
            ToTable("C031_MensagensMarketing");
            HasKey(a => a.C031_ID);

            // Identity means the database assigns C031_ID on insert, and EF reads it back after
            // SaveChanges; a value set in code beforehand is not sent.
            Property(a => a.C031_ID).HasColumnName("C031_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C028_ID).HasColumnName("C028_ID").IsOptional();
            Property(a => a.C029_ID).HasColumnName("C029_ID").IsRequired();
            Property(a => a.C031_Nome).HasColumnName("C031_Nome").HasMaxLength(50).IsRequired();
            Property(a => a.C031_Assunto).HasColumnName("C031_Assunto").HasMaxLength(50).IsOptional();
            Property(a => a.C031_RemetenteNome).HasColumnName("C031_RemetenteNome").HasMaxLength(50).IsOptional();
            Property(a => a.C031_RemetenteEmail).HasColumnName("C031_RemetenteEmail").HasMaxLength(50).IsRequired();
            // varchar(max) is a non-Unicode column with no length cap, unlike the 50-character
            // fields above.
            Property(a => a.C031_Corpo).HasColumnName("C031_Corpo").HasColumnType("varchar(max)").IsRequired();
            Property(a => a.C031_RespostaEmail).HasColumnName("C031_RespostaEmail").HasColumnType("varchar(max)").IsOptional();

            // Every C032 row must point to a C031 row through C031_ID. Cascade is off, so the
            // foreign key blocks deleting a message that still has C032 rows instead of deleting
            // them with it.
            HasMany(a => a.C032_MovimentoMarketing).WithRequired(a => a.C031_MensagensMarketing).HasForeignKey(a => a.C031_ID).WillCascadeOnDelete(false);
        }
    }
}
