/*
 * Maps the module entity to its table, keyed by S003_ID, and declares that each module owns many
 * resource rows through their S003_ID.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S003_ModulosConfiguration : IEntityTypeConfiguration<S003_Modulos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S003_ModulosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S003_Modulos> builder)
        {
        builder.ToTable("S003_Modulos");
        builder.HasKey(o => new {o.S003_ID });
        // Module permissions point here from the S006 configuration, so S003 is the principal for
        // both resources and permissions.
        builder.HasMany(e => e.S004_Recursos).WithOne(e => e.S003_Modulos).HasForeignKey(e => e.S003_ID);
        }
    }
