/*
 * Maps the shift-per-employee link entity to its table for EF Core. Each row is keyed by the
 * employee and cash-register pair and points at one shift record and one employee record.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class R013_ControleTurnoPorFuncionarioConfiguration : IEntityTypeConfiguration<R013_ControleTurnoPorFuncionario>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public R013_ControleTurnoPorFuncionarioConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<R013_ControleTurnoPorFuncionario> builder)
        {
        builder.ToTable("R013_ControleTurnoPorFuncionario");
        // The pair is the key, so an employee appears once per register. Key columns cannot be
        // null, so both links below are required.
        builder.HasKey(o => new { o.IDFuncionario, o.IDCaixa });
        builder.HasOne(e => e.Turnos).WithMany(e => e.Funcionarios).HasForeignKey(e => e.IDCaixa);
        builder.HasOne(e => e.Funcionarios).WithMany(e => e.Turnos).HasForeignKey(e => e.IDFuncionario);
        }
    }
