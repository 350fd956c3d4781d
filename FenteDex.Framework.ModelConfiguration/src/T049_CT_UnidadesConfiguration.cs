/*
 * Maps the T049_CT_Unidades entity, keyed by T049_ID, with a parent-child hierarchy over its own
 * rows and two separate links to T050_CT_Lacres.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T049_CT_UnidadesConfiguration : IEntityTypeConfiguration<T049_CT_Unidades>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T049_CT_UnidadesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T049_CT_Unidades> builder)
        {
            builder.ToTable("T049_CT_Unidades");
            builder.HasKey(o => o.T049_ID);
            // Each row may point to a parent row through T049_ID_Pai, and the parent lists its
            // children in T049_CT_Unidades_Colecao_Pai.
            builder.HasMany(e => e.T049_CT_Unidades_Colecao_Pai).WithOne(e => e.T049_CT_Unidade_Pai).HasForeignKey(e => e.T049_ID_Pai);
            // Lacres reference units twice, through T049_ID_Unid and T049_ID_Transp. Naming each
            // navigation pair and foreign key stops EF Core from mixing up the two links.
            builder.HasMany(e => e.T050_CT_Lacres).WithOne(e => e.T049_CT_Unidades).HasForeignKey(e => e.T049_ID_Unid);
            builder.HasMany(e => e.T050_CT_Lacres_Transp).WithOne(e => e.T049_CT_Unidades_Transp).HasForeignKey(e => e.T049_ID_Transp);
        }
    }
}
