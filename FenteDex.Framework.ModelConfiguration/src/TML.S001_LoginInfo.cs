/*
 * Maps the login entity to its table, keyed by S001_ID, and declares its one-to-many link to audit
 * rows.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S001_LoginInfoConfiguration : IEntityTypeConfiguration<S001_LoginInfo>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S001_LoginInfoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S001_LoginInfo> builder)
        {
        builder.ToTable("S001_LoginInfo");
        builder.HasKey(o => new {o.S001_ID });
        // The S005, S006 and R024 configurations add this entity's other links from the dependent
        // side, and EF Core merges them into one model. This line supplies the audit link that
        // S007's configuration leaves out.
        builder.HasMany(e => e.S007_Auditoria).WithOne(e => e.S001_LoginInfo).HasForeignKey(e => e.S001_ID);
        }
    }
