/*
 * Maps the audit entity to its table and sets S007_ID as its key. Its links to logins and
 * resources are declared from the principal side in the S001 and S004 configurations.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S007_AuditoriaConfiguration : IEntityTypeConfiguration<S007_Auditoria>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S007_AuditoriaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S007_Auditoria> builder)
        {
        builder.ToTable("S007_Auditoria");
        // The anonymous type has a single member, so the key has one column.
        builder.HasKey(o => new {o.S007_ID });
        }
    }
