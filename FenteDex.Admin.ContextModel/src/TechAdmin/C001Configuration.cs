/*
 * Entity Framework 6 mapping of C001_Municipios. It sets a generated integer key, a required CEP
 * of up to 11 characters, a distance, a name of up to 60 characters and a two-character
 * S001_Sigla, plus an optional IBGE number. It also defines a required one-to-many link to
 * C002_Enderecos through C001_ID.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C001Configuration : EntityTypeConfiguration<C001_Municipios>
    {
        public C001Configuration()
        {
            ToTable("C001_Municipios");
            HasKey(a => a.C001_ID);

            Property(a => a.C001_ID)
                .HasColumnName("C001_ID")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(a => a.C001_CEP)
                .HasColumnName("C001_CEP")
                .IsRequired()
                .HasMaxLength(11);

            Property(a => a.C001_Distancia)
                .HasColumnName("C001_Distancia")
                .IsRequired();

            Property(a => a.C001_Nome)
                .HasColumnName("C001_Nome")
                .IsRequired()
                .HasMaxLength(60);

            Property(a => a.S001_Sigla)
                .HasColumnName("S001_Sigla")
                .IsRequired()
                .HasMaxLength(2);

            // There is no IsRequired here, and the property is long? in the entity, so the column
            // accepts nulls.
            Property(a => a.C001_IBGE)
                .HasColumnName("C001_IBGE");

            // With cascade off, the database rejects deleting a C001_Municipios row that still has
            // C002_Enderecos rows, rather than removing them.
            HasMany(a => a.C002_Enderecos)
                .WithRequired(a => a.C001_Municipios)
                .HasForeignKey(a => a.C001_ID)
                .WillCascadeOnDelete(false);
        }
    }
}
