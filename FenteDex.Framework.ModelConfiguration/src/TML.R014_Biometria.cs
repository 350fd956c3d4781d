/*
 * Tells EF Core which table holds the biometric entity and which single property identifies each
 * row; no relationships are set here.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class R014_BiometriaConfiguration : IEntityTypeConfiguration<R014_Biometria>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public R014_BiometriaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<R014_Biometria> builder)
        {
        builder.ToTable("R014_Biometria");
        // An anonymous type with one member yields a single-column key, the same as passing the
        // property alone.
        builder.HasKey(o => new {o.R014_ID });
        }
    }
