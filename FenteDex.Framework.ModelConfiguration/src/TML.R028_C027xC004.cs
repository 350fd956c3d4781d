/*
 * Maps R028_C027xC004 as a join between C027_Automacoes and C004_CartoesIdentFID rows, keyed by
 * the pair of their IDs so each combination exists only once.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class R028_C027xC004Configuration : IEntityTypeConfiguration<R028_C027xC004>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public R028_C027xC004Configuration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<R028_C027xC004> builder)
        {
        builder.ToTable("R028_C027xC004");
        // The key order puts C027_ID first. Both members are also the foreign keys below, which
        // makes each link required.
        builder.HasKey(o => new {o.C027_ID, o.C004_ID });
        builder.HasOne(e => e.C004_CartoesIdentFID).WithMany(e => e.R028_C027xC004).HasForeignKey(e => e.C004_ID);
        builder.HasOne(e => e.C027_Automacoes).WithMany(e => e.R028_C027xC004).HasForeignKey(e => e.C027_ID);
        }
    }
