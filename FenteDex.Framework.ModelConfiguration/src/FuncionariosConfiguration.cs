/*
 * Maps the Funcionarios entity for Entity Framework Core. Codigo is a required key of at most six
 * characters, stored in the column Código. Two sync properties go through entity.NotMapped with
 * the stored mode. Ten one-to-many links then tie child tables to the employee, each through its
 * own navigation and foreign key property.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class FuncionariosConfiguration : IEntityTypeConfiguration<Funcionarios>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public FuncionariosConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Funcionarios> builder)
    {
      //Fluent API
      builder.ToTable($"{"Funcionários"}");
      builder.HasKey(o => o.Codigo);
      // Every foreign key listed below refers to this six-character Codigo, which is stored in the
      // column Código.
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").HasMaxLength(6).IsRequired();
      // SynchPS_Stamp and Synch_ID go through the same helper with the same stored mode, so both
      // get the treatment selected for this instance.
      entity.NotMapped(builder, a => a.SynchPS_Stamp, eTypeLoadProperties);
      entity.NotMapped(builder, a => a.Synch_ID, eTypeLoadProperties);
      builder.HasMany(e => e.Codigos_de_Vendas).WithOne(e => e.Funcionarios).HasForeignKey(e => e.IDFuncionario); 
      builder.HasMany(e => e.Contas_a_Receber).WithOne(e => e.Funcionarios).HasForeignKey(e => e.IDFuncionario); 
      builder.HasMany(e => e.L030_MC_LivroCaixa).WithOne(e => e.Funcionarios).HasForeignKey(e => e.IDFuncionario); 
      builder.HasMany(e => e.Movimentacoes_em_Vendas_Automacao).WithOne(e => e.Funcionarios).HasForeignKey(e => e.IDFuncionario); 
      builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito).WithOne(e => e.Funcionarios).HasForeignKey(e => e.IDFuncionario); 
      // This chain and the next one are separate relationships. This one uses Funcionarios and
      // FuncionarioID. The next uses FuncionariosCobranca and FuncionarioIDCobranca, so a row in
      // the second collection names its employee through its own key property.
      builder.HasMany(e => e.Movimentacoes_em_Cheques).WithOne(e => e.Funcionarios).HasForeignKey(e => e.FuncionarioID); 
      builder.HasMany(e => e.Movimentacoes_em_Cheques_Cobranca).WithOne(e => e.FuncionariosCobranca).HasForeignKey(e => e.FuncionarioIDCobranca); 
      builder.HasMany(e => e.T023_CTe).WithOne(e => e.Funcionarios).HasForeignKey(e => e.T023_IDFuncionario); 
      // On S001_LoginInfo the foreign key is its Código property, not an ID-named property as in
      // the other links.
      builder.HasMany(e => e.S001_LoginInfo).WithOne(e => e.Funcionarios).HasForeignKey(e => e.Código); 
      // Entregador on each T036_Ticket row holds the referenced employee's Codigo and is reached
      // back through the Funcionarios navigation.
      builder.HasMany(e => e.T036_Ticket).WithOne(e => e.Funcionarios).HasForeignKey(e => e.Entregador); 
    }
  }
}
