/*
 * Maps the Reajustes entity to the table of the same name and declares Código as its key, with no
 * relationships configured here.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class ReajustesConfiguration : IEntityTypeConfiguration<Reajustes>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public ReajustesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<Reajustes> builder)
        {
        builder.ToTable("Reajustes");
        // The key property name keeps its accent, and by convention EF Core also uses it as the
        // column name.
        builder.HasKey(o => new {o.Código });
        }
    }
