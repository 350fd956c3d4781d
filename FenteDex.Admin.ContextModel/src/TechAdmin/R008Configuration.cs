/*
 * Maps R008_ER_SC_Modules, whose key is C003_ID, C006_ID, R008_Descricao and R008_Estacao. Because
 * of that key, the same description on the same station for the same ID pair cannot be stored
 * twice. The remaining columns hold a required version string, a flag, two optional timestamps, an
 * optional product string and an unbounded configuration text.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R008Configuration : EntityTypeConfiguration<R008_ER_SC_Modules>
    {
        public R008Configuration()
        {
            this.ToTable("R008_ER_SC_Modules");
            // Both string parts of the key are limited to 250 characters below. Changing any key
            // member on a saved row changes which row it identifies.
            this.HasKey(a => new { a.C003_ID, a.C006_ID, a.R008_Descricao, a.R008_Estacao });

            #region Propriedades

            this.Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            this.Property(a => a.C006_ID)
                .HasColumnName("C006_ID")
                .IsRequired();

            this.Property(a => a.R008_Descricao)
                .HasColumnName("R008_Descricao")
                .HasMaxLength(250)
                .IsRequired();

            this.Property(a => a.R008_Estacao)
                .HasColumnName("R008_Estacao")
                .HasMaxLength(250)
                .IsRequired();

            this.Property(a => a.R008_Versao)
                .HasColumnName("R008_Versao")
                .HasMaxLength(250)
                .IsRequired();

            this.Property(a => a.R008_IsDesativado)
                .HasColumnName("R008_IsDesativado")
                .IsRequired();

            // Optional, so this column is nullable and matches the DateTime? property.
            this.Property(a => a.R008_LastUpdInfo)
                .HasColumnName("R008_LastUpdInfo")
                .IsOptional();

            // R008_Id is an identity column but not part of the key. EF reads it back after insert
            // but never uses it to locate a row.
            this.Property(a => a.R008_Id)
                .HasColumnName("R008_Id")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            this.Property(a => a.R008_UltimaComunicacao)
                .HasColumnName("R008_UltimaComunicacao")
                .IsOptional();

            this.Property(a => a.R008_Produto)
                .HasColumnName("R008_Produto")
                .HasMaxLength(500)
                .IsOptional();

            // Stored as non-Unicode varchar(max) instead of the default nvarchar, so it has no
            // length limit, and null is allowed.
            this.Property(a => a.R008_ConfigServiceBase64)
                .HasColumnName("R008_ConfigServiceBase64")
                .HasColumnType("varchar(max)")
                .IsOptional();

            #endregion
        }
    }
}
