/*
 * Maps the S009_MediaDeConsumoPorPlaca entity to its table and sets S009_ID as its only key. No
 * relationships are declared here, so any links come from other configurations or from
 * conventions.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S009_MediaDeConsumoPorPlacaConfiguration : IEntityTypeConfiguration<S009_MediaDeConsumoPorPlaca>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S009_MediaDeConsumoPorPlacaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S009_MediaDeConsumoPorPlaca> builder)
        {
        builder.ToTable("S009_MediaDeConsumoPorPlaca");
        // The anonymous type holds one property, which gives the same single-column key as
        // HasKey(o => o.S009_ID).
        builder.HasKey(o => new {o.S009_ID });
        }
    }
