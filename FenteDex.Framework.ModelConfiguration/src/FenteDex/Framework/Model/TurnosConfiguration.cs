/*
 * Maps the Turnos entity onto the "Turnos" table through Entity Framework Core's fluent API,
 * fixing its key, column names, one length limit and which columns allow NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model
{
    public class TurnosConfiguration : IEntityTypeConfiguration<InfraStandard.Model.Turnos>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public TurnosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<InfraStandard.Model.Turnos> builder)
        {
            builder.ToTable("Turnos");

            // Codigo is the primary key, so each row needs a distinct, non-null value.
            builder.HasKey(o => o.Codigo);

            // The column is spelled "Código" with an accent, so the explicit name is needed to
            // match it; values are limited to 3 characters.
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(3).IsRequired();
            // IsRequired(false) allows NULL, which Entity Framework Core only accepts when the
            // property type is nullable.
            builder.Property(p => p.Hora_Final).HasColumnName("Hora_Final").IsRequired(false);
            builder.Property(p => p.Hora_Inicial).HasColumnName("Hora_Inicial").IsRequired(false);
            builder.Property(p => p.Desativado).HasColumnName("Desativado").IsRequired(false);
            builder.Property(p => p.RespeitarHorarioAbertura).HasColumnName("RespeitarHorarioAbertura").IsRequired(false);
            builder.Property(p => p.RespeitarHorarioFechamento).HasColumnName("RespeitarHorarioFechamento").IsRequired(false);
            builder.Property(p => p.RestritoAdministrador).HasColumnName("RestritoAdministrador").IsRequired(false);
            builder.Property(p => p.MultiCaixa_Bicos).HasColumnName("MultiCaixa_Bicos").IsRequired(false);
            // Unlike the flags above, this column is required and cannot hold NULL.
            builder.Property(p => p.IsIndividualizado).HasColumnName("IsIndividualizado").IsRequired();

        }
    }
}
