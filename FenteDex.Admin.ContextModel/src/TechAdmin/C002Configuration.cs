/*
 * Entity Framework 6 mapping of C002_Enderecos. It sets a generated key, a required C001_ID that
 * links to C001_Municipios, and required bairro, CEP and logradouro columns. It adds optional
 * caixa postal, complemento and numero columns with length caps, a spatial column, and a
 * one-to-many link to R001 rows.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C002Configuration : EntityTypeConfiguration<C002_Enderecos>
    {
        public C002Configuration()
        {
            ToTable("C002_Enderecos");
            HasKey(a => a.C002_ID);

            Property(a => a.C002_ID)
                .HasColumnName("C002_ID")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(a => a.C001_ID)
                .HasColumnName("C001_ID")
                .IsRequired();

            Property(a => a.C002_Bairro)
                .HasColumnName("C002_Bairro")
                .IsRequired()
                .HasMaxLength(60);

            // The optional columns omit IsRequired, so these string properties map to nullable
            // columns.
            Property(a => a.C002_CaixaPostal)
                .HasColumnName("C002_CaixaPostal")
                .HasMaxLength(10);

            Property(a => a.C002_CEP)
                .HasColumnName("C002_CEP")
                .IsRequired()
                .HasMaxLength(11);

            Property(a => a.C002_Complemento)
                .HasColumnName("C002_Complemento")
                .HasMaxLength(60);

            Property(a => a.C002_Logradouro)
                .HasColumnName("C002_Logradouro")
                .IsRequired()
                .HasMaxLength(100);

            Property(a => a.C002_Numero)
                .HasColumnName("C002_Numero")
                .HasMaxLength(15);

            // DbGeography maps to a SQL Server geography column; no length or required rule is
            // applied to it.
            Property(a => a.C002_LocalizacaoGeo)
                .HasColumnName("C002_LocalizacaoGeo");

            // Unlike the other links in these mappings, cascade delete is on here. Deleting a
            // C002_Enderecos row also deletes its R001_Enderecos_EntidadesDeRelacimentos rows in
            // the database.
            HasMany(a => a.R001_Enderecos_EntidadesDeRelacimentos)
                .WithRequired(a => a.C002_Enderecos)
                .HasForeignKey(a => a.C002_ID)
                .WillCascadeOnDelete(true);
        }
    }
}
