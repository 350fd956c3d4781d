/*
 * Maps C026_ControleVeiculos to its table with an identity key and required C003 and C021
 * references. C026_Data_Saida and C026_KM_Saida are non-null, while C026_Data_Chegada and
 * C026_KM_Chegada accept null. A row can therefore be saved with only the first pair, and the
 * second pair can be filled in later.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C026Configuration : EntityTypeConfiguration<C026_ControleVeiculos>
    {
        public C026Configuration()
        {
            // Propriedades
            ToTable("C026_ControleVeiculos");

            HasKey(t => t.C026_ID);

            Property(t => t.C026_ID).HasColumnName("C026_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C003_ID_Condutor).HasColumnName("C003_ID_Condutor").IsRequired();
            Property(t => t.C003_ID_Responsavel).HasColumnName("C003_ID_Responsavel").IsRequired();
            Property(t => t.C021_ID).HasColumnName("C021_ID").IsRequired();
            Property(t => t.C026_Data_Saida).HasColumnName("C026_Data_Saida").IsRequired();
            Property(t => t.C026_KM_Saida).HasColumnName("C026_KM_Saida").IsRequired();
            Property(t => t.C026_Data_Chegada).HasColumnName("C026_Data_Chegada").IsOptional();
            Property(t => t.C026_KM_Chegada).HasColumnName("C026_KM_Chegada").IsOptional();
            // C026_QuantidadeCombustivel and C026_TipoUso each accept at most one character and
            // neither may be null; longer text is rejected on save.
            Property(t => t.C026_QuantidadeCombustivel).HasColumnName("C026_QuantidadeCombustivel").IsRequired().HasMaxLength(1);
            // C026_Itinerario is the only optional text column here, capped at 80 characters.
            Property(t => t.C026_Itinerario).HasColumnName("C026_Itinerario").IsOptional().HasMaxLength(80);
            Property(t => t.C026_TipoUso).HasColumnName("C026_TipoUso").IsRequired().HasMaxLength(1);
            Property(t => t.C026_Vistoriado).HasColumnName("C026_Vistoriado").IsRequired();
        }
    }
}
