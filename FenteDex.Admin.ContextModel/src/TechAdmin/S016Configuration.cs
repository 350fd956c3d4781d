/*
 * Maps S016_Sistema_Status to its table. Beside the database-generated int key, C003_ID and
 * C006_ID are required ints, and S016_Versao and S016_Mensagem are also required. The other
 * columns are optional: S016_Build, three date-times, a 10-character S016_Tempo_Sincronizacao and
 * an unbounded S016_Stack_Trace.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S016Configuration : EntityTypeConfiguration<S016_Sistema_Status>
    {
        public S016Configuration()
        {
            this.ToTable("S016_Sistema_Status");
            this.HasKey(a => a.S016_ID);
            this.Property(a => a.S016_ID).HasColumnName("S016_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            // S016_Versao is required and S016_Build optional, both capped at 20 characters.
            this.Property(a => a.S016_Versao).HasColumnName("S016_Versao").HasMaxLength(20).IsRequired();
            this.Property(a => a.S016_Build).HasColumnName("S016_Build").HasMaxLength(20).IsOptional();
            this.Property(a => a.S016_Mensagem).HasColumnName("S016_Mensagem").HasColumnType("varchar(max)").IsRequired();
            // The three date-time columns are optional, matching the nullable DateTime properties
            // on the entity.
            this.Property(a => a.S016_Data_Inicio).HasColumnName("S016_Data_Inicio").IsOptional();
            this.Property(a => a.S016_Ultima_Comunicacao).HasColumnName("S016_Ultima_Comunicacao").IsOptional();
            this.Property(a => a.S016_Proxima_Comunicacao).HasColumnName("S016_Proxima_Comunicacao").IsOptional();
            // S016_Tempo_Sincronizacao is stored as a string of at most 10 characters, not as a
            // numeric or time type.
            this.Property(a => a.S016_Tempo_Sincronizacao).HasColumnName("S016_Tempo_Sincronizacao").HasMaxLength(10).IsOptional();
            // S016_Stack_Trace is nullable varchar(max), so rows without a trace keep it null.
            this.Property(a => a.S016_Stack_Trace).HasColumnName("S016_Stack_Trace").HasColumnType("varchar(max)").IsOptional();
        }
    }
}
