/*
 * Maps the resource entity to its table, keyed by S004_ID, with a one-to-many link to audit rows
 * through their S004_ID.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S004_RecursosConfiguration : IEntityTypeConfiguration<S004_Recursos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S004_RecursosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S004_Recursos> builder)
        {
        builder.ToTable("S004_Recursos");
        builder.HasKey(o => new {o.S004_ID });
        // The owning module comes from the S003 configuration and the permissions from S005, which
        // places this entity between modules and audit records.
        builder.HasMany(e => e.S007_Auditoria).WithOne(e => e.S004_Recursos).HasForeignKey(e => e.S004_ID);
        }
    }
