/*
 * Maps C011_ErrorManager onto the C011_ErrorManager table with the Entity Framework 6 fluent API.
 * For each property it sets the column name, a length limit or SQL type, and whether a value is
 * required. All of the work happens in the constructor, and EF applies these settings only when an
 * instance is added to a model builder's configurations.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C011Configuration : EntityTypeConfiguration<C011_ErrorManager>
    {
        public C011Configuration()
        {
            this.ToTable("C011_ErrorManager");
            // The key combines two columns, ordered C003_ID then C011_ID as listed in the
            // anonymous type. Only C011_ID is generated by the database, so the caller supplies
            // C003_ID, and a row is identified by the pair.
            this.HasKey(a => new { a.C003_ID, a.C011_ID });

            this.Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            // Identity means the database assigns C011_ID on insert and Entity Framework copies it
            // back into the entity after SaveChanges, so any value set before the insert is not
            // used.
            this.Property(a => a.C011_ID)
                .HasColumnName("C011_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            this.Property(a => a.C011_DataHora_Reportado)
                .HasColumnName("C011_DataHora_Reportado")
                .IsRequired();

            this.Property(a => a.C011_DataHora_Solucao)
                .HasColumnName("C011_DataHora_Solucao")
                .IsOptional();

            // By default, Entity Framework checks length limits such as this 20 when SaveChanges
            // validates, so a longer string fails there instead of being cut short.
            this.Property(a => a.C011_IP)
                .HasColumnName("C011_IP")
                .HasMaxLength(20)
                .IsRequired();

            // varchar(max) gives an unbounded non-Unicode column, so no length check applies,
            // unlike the HasMaxLength properties.
            this.Property(a => a.C011_Mensagem)
                .HasColumnName("C011_Mensagem")
                .HasColumnType("varchar(max)")
                .IsRequired();

            this.Property(a => a.C011_NomeComputador)
                .HasColumnName("C011_NomeComputador")
                .HasMaxLength(50)
                .IsRequired();

            this.Property(a => a.C011_NomeDoSistema)
                .HasColumnName("C011_NomeDoSistema")
                .HasMaxLength(50)
                .IsRequired();

            this.Property(a => a.C011_NomeUsuario)
                .HasColumnName("C011_NomeUsuario")
                .HasMaxLength(50)
                .IsOptional();

            this.Property(a => a.C011_SO)
                .HasColumnName("C011_SO")
                .HasMaxLength(100)
                .IsRequired();

            this.Property(a => a.C011_Solucao)
                .HasColumnName("C011_Soluca")
                .HasColumnType("varchar(max)")
                .IsOptional();

            this.Property(a => a.C011_StackTrace)
                .HasColumnName("C011_StackTrace")
                .HasColumnType("varchar(max)")
                .IsRequired();

            this.Property(a => a.C011_Origem)
                .HasColumnName("C011_Origem")
                .HasColumnType("varchar(max)")
                .IsRequired();

            this.Property(a => a.C011_URL)
                .HasColumnName("C011_URL")
                .HasMaxLength(200)
                .IsOptional();

            this.Property(a => a.C011_VersaoDoSistema)
                .HasColumnName("C011_VersaoDoSistema")
                .HasMaxLength(16)
                .IsRequired();
        }
    }
}
