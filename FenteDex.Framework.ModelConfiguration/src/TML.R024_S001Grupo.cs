/*
 * Configures a link table that joins login records to other login records, with one row for each
 * group and member pair.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class R024_S001GrupoConfiguration : IEntityTypeConfiguration<R024_S001Grupo>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public R024_S001GrupoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<R024_S001Grupo> builder)
        {
        builder.ToTable("R024_S001Grupo");
        // Example: group 10 with member 42 is stored once as (10, 42), and inserting that pair
        // again violates the key.
        builder.HasKey(o => new { o.S001_ID_Grupo, o.S001_ID_Membro });
        // Both links here target the same login type, so each reference is paired with its own
        // collection explicitly.
        builder.HasOne(e => e.S001_LoginInfo_Grupo).WithMany(e => e.R024_Grupo).HasForeignKey(e => e.S001_ID_Grupo);
        builder.HasOne(e => e.S001_LoginInfo_Membro).WithMany(e => e.R024_Membro).HasForeignKey(e => e.S001_ID_Membro);
        }
    }
