/*
 * Maps the S081_GTS entity to its table for EF Core, naming seven columns explicitly and setting
 * which are required and how long the text columns may be. EF Core calls Configure while building
 * the model, and the constructor only stores the mode it is passed.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class S081_GTSConfiguration : IEntityTypeConfiguration<S081_GTS>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public S081_GTSConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<S081_GTS> builder)
        {
            builder.ToTable("S081_GTS");

            builder.HasKey(o => o.S081_ID);

            // With the nullable context disabled, IsRequired is what makes these two columns NOT
            // NULL, while S081_IDANP gets only a length cap and stays optional.
            builder.Property(p => p.S081_Combustivel).HasColumnName(@"S081_Combustivel").IsRequired().HasMaxLength(100);
            builder.Property(p => p.S081_DtEnvio).HasColumnName(@"S081_DtEnvio");
            builder.Property(p => p.S081_ID).HasColumnName(@"S081_ID").IsRequired();
            builder.Property(p => p.S081_IsAutomacao).HasColumnName(@"S081_IsAutomacao");
            builder.Property(p => p.S081_Periodo).HasColumnName(@"S081_Periodo").IsRequired().HasMaxLength(7);
            builder.Property(p => p.S081_Qtde).HasColumnName(@"S081_Qtde");
            builder.Property(p => p.S081_IDANP).HasColumnName(@"S081_IDANP").HasMaxLength(9);

        }
    }
}
