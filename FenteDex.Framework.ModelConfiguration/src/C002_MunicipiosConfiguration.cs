/*
 * Maps C002_Municipios to the C002_Municipios table and sets C002_ID as its primary key. Its other
 * columns, types and relationships are left to Entity Framework Core's conventions and to any
 * attributes on the entity class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C002_MunicipiosConfiguration : IEntityTypeConfiguration<C002_Municipios>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public C002_MunicipiosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C002_Municipios> builder)
        {
            builder.ToTable("C002_Municipios");
            builder.HasKey(o => o.C002_ID);
        }
    }
}
