/*
 * Maps the S002_Auditoria entity to the S002_Auditoria table with the Entity Framework 6 fluent
 * API. It sets a single int key that the database generates and gives each property its column
 * name. String columns get size caps or an unbounded text type. C045_ID is the only column left
 * nullable; every other property is required.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S002Configuration : EntityTypeConfiguration<S002_Auditoria>
    {
        public S002Configuration()
        {
            this.ToTable("S002_Auditoria");
            this.HasKey(a => a.S002_ID);
            // Identity means the database assigns S002_ID on insert and EF reads it back after
            // SaveChanges, so any value set on a new entity is not sent.
            this.Property(a => a.S002_ID).HasColumnName("S002_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C045_ID).HasColumnName("C045_ID").IsOptional();
            // The three station strings are capped at 25, 50 and 50 characters in the model, so
            // longer values will not fit these columns.
            this.Property(a => a.S002_Estacao_EnderecoIP).HasColumnName("S002_Estacao_EnderecoIP").HasMaxLength(25).IsRequired();
            this.Property(a => a.S002_Estacao_NomeComputador).HasColumnName("S002_Estacao_NomeComputador").HasMaxLength(50).IsRequired();
            this.Property(a => a.S002_Estacao_NomeUsuario).HasColumnName("S002_Estacao_NomeUsuario").HasMaxLength(50).IsRequired();
            // varchar(max) gives a non-Unicode column with no length cap, unlike the sized strings
            // above.
            this.Property(a => a.S002_Historico).HasColumnName("S002_Historico").HasColumnType("varchar(max)").IsRequired();
            this.Property(a => a.S002_IsAlteracao).HasColumnName("S002_IsAlteracao").IsRequired();
            this.Property(a => a.S002_IsExclusao).HasColumnName("S002_IsExclusao").IsRequired();
            this.Property(a => a.S002_IsInsercao).HasColumnName("S002_IsInsercao").IsRequired();
            this.Property(a => a.S002_Origem).HasColumnName("S002_Origem").HasMaxLength(100).IsRequired();
            this.Property(a => a.S002_Servidor_DataHora).HasColumnName("S002_Servidor_DataHora").IsRequired();
        }
    }
}
