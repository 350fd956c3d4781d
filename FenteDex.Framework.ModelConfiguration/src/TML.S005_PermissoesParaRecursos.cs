/*
 * Maps per-login resource permissions as a join of login and resource rows. The pair is the key,
 * so a login holds at most one row per resource.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S005_PermissoesParaRecursosConfiguration : IEntityTypeConfiguration<S005_PermissoesParaRecursos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S005_PermissoesParaRecursosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S005_PermissoesParaRecursos> builder)
        {
        builder.ToTable("S005_PermissoesParaRecursos");
        // Example: login 7 and resource 3 give key (7, 3). A second (7, 3) row is rejected, while
        // (7, 4) is a separate permission.
        builder.HasKey(o => new { o.S001_ID, o.S004_ID });
        builder.HasOne(e => e.S001_LoginInfo).WithMany(e=>e.S005_PermissoesParaRecursos).HasForeignKey(e=>e.S001_ID);
        builder.HasOne(e => e.S004_Recursos).WithMany(e=>e.S005_PermissoesParaRecursos).HasForeignKey(e=>e.S004_ID);
        }
    }
