/*
 * Maps per-login module permissions as a join between login and module rows, using the two IDs as
 * the key.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S006_PermissoesParaModulosConfiguration : IEntityTypeConfiguration<S006_PermissoesParaModulos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S006_PermissoesParaModulosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S006_PermissoesParaModulos> builder)
        {
        builder.ToTable("S006_PermissoesParaModulos");
        // Both key parts are also foreign keys, so neither can be null and each row must point at
        // existing login and module rows. EF Core's default for such required links is cascade
        // delete.
        builder.HasKey(o => new { o.S001_ID, o.S003_ID });
        builder.HasOne(e => e.S001_LoginInfo).WithMany(e => e.S006_PermissoesParaModulos).HasForeignKey(e => e.S001_ID);
        builder.HasOne(e => e.S003_Modulos).WithMany(e => e.S006_PermissoesParaModulos).HasForeignKey(e => e.S003_ID);
        }
    }
