/*
 * Maps C013_WSSugestoes to its table with the Entity Framework 6 fluent API. It defines a
 * generated key, three required integer id columns, three optional DateTime columns and one
 * required DateTime column, plus text columns that are either length-limited or varchar(max).
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C013Configuration : EntityTypeConfiguration<C013_WSSugestoes>
    {
        public C013Configuration()
        {
            this.ToTable("C013_WSSugestoes");
            this.HasKey(a => a.C013_ID);

            // C013_ID is both the only key and an identity column, so the database numbers each
            // new row and Entity Framework copies that number back after the insert.
            this.Property(a => a.C013_ID)
                .HasColumnName("C013_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            // Marking an int as required only makes the column NOT NULL. An unset value of 0 still
            // passes and is stored as 0.
            this.Property(a => a.C003_ID_Cliente)
                .HasColumnName("C003_ID_Cliente")
                .IsRequired();

            this.Property(a => a.C003_ID_Funcionario)
                .HasColumnName("C003_ID_Funcionario")
                .IsRequired();

            this.Property(a => a.C006_ID)
                .HasColumnName("C006_ID")
                .IsRequired();

            // The three optional DateTime columns match Nullable<DateTime> properties, so a null
            // value is stored as NULL. Only C013_DataHora_Reportado must always have a value.
            this.Property(a => a.C013_DataHora_Implementacao)
                .HasColumnName("C013_DataHora_Implementacao")
                .IsOptional();

            this.Property(a => a.C013_DataHora_Rejeicao)
                .HasColumnName("C013_DataHora_Rejeicao")
                .IsOptional();

            this.Property(a => a.C013_DataHora_Retorno)
                .HasColumnName("C013_DataHora_Retorno")
                .IsOptional();

            this.Property(a => a.C013_DataHora_Reportado)
                .HasColumnName("C013_DataHora_Reportado")
                .IsRequired();

            this.Property(a => a.C013_NomeDoContato)
                .HasColumnName("C013_NomeDoContato")
                .HasMaxLength(100)
                .IsRequired();

            this.Property(a => a.C013_Resposta)
                .HasColumnName("C013_Resposta")
                .HasColumnType("varchar(max)")
                .IsOptional();

            this.Property(a => a.C013_Sugestao)
                .HasColumnName("C013_Sugestao")
                .HasColumnType("varchar(max)")
                .IsRequired();

            this.Property(a => a.C013_VersaoDoProdutoUtilizado)
                .HasColumnName("C013_VersaoDoProdutoUtilizado")
                .HasMaxLength(50)
                .IsRequired();
        }
    }
}
