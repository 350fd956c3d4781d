/*
 * Tells Entity Framework 6 how A001_Arquivos maps onto its table. It sets a database-generated
 * integer key, required binary content, hash and name columns, and a unique index on the hash. It
 * also defines two required one-to-many links whose child rows carry A001_ID.
 */
using System.Data.Entity.ModelConfiguration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class A001Configuration : EntityTypeConfiguration<A001_Arquivos>
    {
        public A001Configuration()
        {
            ToTable("A001_Arquivos");
            HasKey(a => a.A001_ID);

            Property(a => a.A001_ID)
                .HasColumnName("A001_ID")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(a => a.A001_Arquivo)
                .IsRequired()
                .HasColumnName("A001_Arquivo")
                .HasColumnType("varbinary(max)");

            // A length of 32 is exactly the length of an MD5 digest written in hexadecimal.
            Property(a => a.A001_MD5)
                .HasColumnName("A001_MD5")
                .IsRequired()
                .HasMaxLength(32);

            Property(a => a.A001_Nome)
                .IsRequired()
                .HasColumnName("A001_Nome")
                .HasMaxLength(256);

            // Because of the unique index, SaveChanges fails when a second row carries an MD5
            // value that is already stored.
            HasIndex(a => a.A001_MD5).IsUnique();

            // Cascade delete is off for both links, so a row still referenced by R002_C025_A001 or
            // R010_C021_A001 rows is refused by the database until those rows are removed.
            HasMany(a => a.R002_C025_A001)
                .WithRequired(a => a.A001_Arquivos)
                .HasForeignKey(a => a.A001_ID)
                .WillCascadeOnDelete(false);

            HasMany(a => a.R010_C021_A001)
                .WithRequired(a => a.A001_Arquivos)
                .HasForeignKey(a => a.A001_ID)
                .WillCascadeOnDelete(false);
        }
    }
}
