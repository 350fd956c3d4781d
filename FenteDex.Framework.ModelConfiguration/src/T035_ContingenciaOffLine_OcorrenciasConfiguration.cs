/*
 * Maps T035_ContingenciaOffLine_Ocorrencias to the table of the same name with the single-column
 * key T035_ID. No navigations are configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T035_ContingenciaOffLine_OcorrenciasConfiguration : IEntityTypeConfiguration<T035_ContingenciaOffLine_Ocorrencias>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T035_ContingenciaOffLine_OcorrenciasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T035_ContingenciaOffLine_Ocorrencias> builder)
        {
            // ToTable gives the table name explicitly, so renaming the class or its DbSet does not
            // change the mapped table.
            builder.ToTable("T035_ContingenciaOffLine_Ocorrencias");


            builder.HasKey(o => o.T035_ID);
        }
    }
}
