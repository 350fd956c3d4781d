/*
 * Maps C021_Veiculos to its table with an identity key, required S014_ID and C039_ID columns, year
 * columns, length-limited text, required flags, an optional date and a required varchar(max) notes
 * column. Unique indexes cover Chassi, Motor, Placa and Renavam. Six one-to-many links make C022
 * through C026 rows and R010_C021_A001 rows each require a vehicle through C021_ID, all without
 * cascade delete.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C021Configuration : EntityTypeConfiguration<C021_Veiculos>
    {
        public C021Configuration()
        {

            ToTable("C021_Veiculos");

            //chave primaria

            HasKey(a => a.C021_ID);

            Property(a => a.C021_ID)
                .HasColumnName("C021_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            //Fk
            Property(a => a.S014_ID)
                .HasColumnName("S014_ID")
                .IsRequired();

            Property(a => a.C039_ID)
                .HasColumnName("C039_ID")
                .IsRequired();

            //campos

            Property(a => a.C021_AnoFabricacao)
                .HasColumnName("C021_AnoFabricacao")
                .IsRequired();

            Property(a => a.C021_AnoModelo)
                .HasColumnName("C021_AnoModelo")
                .IsRequired();

            // Chassi and Motor are required and are also uniquely indexed below, so no two rows
            // can share either value.
            Property(a => a.C021_Chassi)
                .HasColumnName("C021_Chassi")
                .HasMaxLength(30)
                .IsRequired();

            // Placa and Renavam may be null but still carry unique indexes further down.
            Property(a => a.C021_Placa)
                .HasColumnName("C021_Placa")
                .HasMaxLength(8)
                .IsOptional();

            Property(a => a.C021_Renavam)
                .HasColumnName("C021_Renavam")
                .HasMaxLength(15)
                .IsOptional();

            Property(a => a.C021_Motor)
                .HasColumnName("C021_Motor")
                .HasMaxLength(30)
                .IsRequired();

            // This is the only column in the mapping that is both a date and nullable in the
            // table.
            Property(a => a.C021_DataVectoGarantia)
                .HasColumnName("C021_DataVectoGarantia")
                .IsOptional();

            Property(a => a.C021_IsRastreador)
                .HasColumnName("C021_IsRastreador")
                .IsRequired();

            Property(a => a.C021_IsNaGarantia)
                .HasColumnName("C021_IsNaGarantia")
                .IsRequired();

            Property(a => a.C021_IsQuitado)
                .HasColumnName("C021_IsQuitado")
                .IsRequired();

            Property(a => a.C021_IsDesativado)
                .HasColumnName("C021_IsDesativado")
                .IsRequired();

            // varchar(max) lifts the length cap and stores non-Unicode text; because the column is
            // required, saving null notes is rejected.
            Property(a => a.C021_Observacoes)
                .HasColumnName("C021_Observacoes")
                .HasColumnType("varchar(max)")
                .IsRequired();


            //indices
            HasIndex(a => a.C021_Chassi)
                .IsUnique();

            // A unique index makes the database reject a duplicate. For example, saving a second
            // vehicle with a motor value that is already stored fails in SaveChanges.
            HasIndex(a => a.C021_Motor)
                .IsUnique();

            HasIndex(a => a.C021_Placa)
               .IsUnique();

            HasIndex(a => a.C021_Renavam)
               .IsUnique();


            //relacionamentos

            //one to many
            HasMany(a => a.C022_Abastecimentos)
                .WithRequired(a => a.C021_Veiculos)
                .HasForeignKey(a => a.C021_ID)
                .WillCascadeOnDelete(false);

            HasMany(a => a.C023_Vistorias)
                .WithRequired(a => a.C021_Veiculos)
                .HasForeignKey(a => a.C021_ID)
                .WillCascadeOnDelete(false);

            HasMany(a => a.C024_Revisoes)
                .WithRequired(a => a.C021_Veiculos)
                .HasForeignKey(a => a.C021_ID)
                .WillCascadeOnDelete(false);

            HasMany(a => a.C025_Multas)
                .WithRequired(a => a.C021_Veiculos)
                .HasForeignKey(a => a.C021_ID)
                .WillCascadeOnDelete(false);

            HasMany(a => a.C026_ControleVeiculos)
                .WithRequired(a => a.C021_Veiculos)
                .HasForeignKey(a => a.C021_ID)
                .WillCascadeOnDelete(false);


            // R010_C021_A001 rows depend on a vehicle in the same way as the C022 to C026
            // collections. A vehicle with any such child rows cannot be deleted until those rows
            // are removed or reassigned.
            HasMany(a => a.R010_C021_A001)
               .WithRequired(a => a.C021_Veiculos)
               .HasForeignKey(a => a.C021_ID)
               .WillCascadeOnDelete(false);


        }
    }
}
