/*
 * Maps C024_Revisoes to its table with a database-generated identity key, non-null columns for the
 * C021 and two C003 references, the description, the date and KM, and one nullable observation
 * column.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C024Configuration : EntityTypeConfiguration<C024_Revisoes>
    {
        public C024Configuration()
        {
            // Propriedades
            ToTable("C024_Revisoes");

            HasKey(t => t.C024_ID);

            Property(t => t.C024_ID).HasColumnName("C024_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C003_ID_Fornecedor).HasColumnName("C003_ID_Fornecedor").IsRequired();
            Property(t => t.C003_ID_Responsavel).HasColumnName("C003_ID_Responsavel").IsRequired();
            Property(t => t.C021_ID).HasColumnName("C021_ID").IsRequired();
            // The description is required and capped at 80 characters, while the observation
            // accepts null up to 250; text past either limit is rejected on save.
            Property(t => t.C024_Descricao).HasColumnName("C024_Descricao").IsRequired().HasMaxLength(80);
            Property(t => t.C024_Data_Movimento).HasColumnName("C024_Data_Movimento").IsRequired();
            Property(t => t.C024_KM).HasColumnName("C024_KM").IsRequired();
            Property(t => t.C024_Observacao).HasColumnName("C024_Observacao").IsOptional().HasMaxLength(250);
        }
    }
}
