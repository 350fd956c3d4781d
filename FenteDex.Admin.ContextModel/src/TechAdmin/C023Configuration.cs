/*
 * Maps the C023 entity to the C023_Vistorias table for Entity Framework's code-first model. One
 * constructor names the table, sets the key and declares a column for each checklist property.
 * Every column name repeats its property name, so a renamed property stays on the same column only
 * while the string here is left unchanged. Every column except C023_Observações is non-null, so
 * each checklist value must be set before the row can be saved.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    /// <summary>
    /// Internal, so only code in this assembly can add it to a model builder's configurations, and
    /// the mapping takes effect only once it has been added there.
    /// </summary>
    internal class C023Configuration : EntityTypeConfiguration<C023_Vistorias>
    {
        public C023Configuration()
        {
            // Propriedades
            ToTable("C023_Vistorias");

            // The key decides identity in the change tracker: one context can't track two
            // instances with the same C023_ID at once.
            HasKey(t => t.C023_ID);

            // Identity means the database assigns the value on insert and Entity Framework reads
            // it back after SaveChanges, so a value set in code before the insert isn't used.
            Property(t => t.C023_ID).HasColumnName("C023_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C021_ID).HasColumnName("C021_ID").IsRequired();
            Property(t => t.C003_ID_Condutor).HasColumnName("C003_ID_Condutor").IsRequired();
            Property(t => t.C003_ID_Responsavel).HasColumnName("C003_ID_Responsavel").IsRequired();
            Property(t => t.C023_Data_Movimento).HasColumnName("C023_Data_Movimento").IsRequired();
            // A maximum length of 1 allows only one unit of length in this non-null column; a
            // longer value is rejected when saving.
            Property(t => t.C023_Realizado).HasColumnName("C023_Realizado").IsRequired().HasMaxLength(1);
            Property(t => t.C023_Documentos).HasColumnName("C023_Documentos").IsRequired();
            Property(t => t.C023_CintoSeguraca).HasColumnName("C023_CintoSeguraca").IsRequired();
            Property(t => t.C023_Buzina).HasColumnName("C023_Buzina").IsRequired();
            Property(t => t.C023_Velocimetro).HasColumnName("C023_Velocimetro").IsRequired();
            Property(t => t.C023_Som).HasColumnName("C023_Som").IsRequired();
            Property(t => t.C023_PainelGeral).HasColumnName("C023_PainelGeral").IsRequired();
            Property(t => t.C023_Bancos).HasColumnName("C023_Bancos").IsRequired();
            Property(t => t.C023_ParaSol).HasColumnName("C023_ParaSol").IsRequired();
            Property(t => t.C023_Extintor).HasColumnName("C023_Extintor").IsRequired();
            Property(t => t.C023_FreioMão).HasColumnName("C023_FreioMão").IsRequired();
            Property(t => t.C023_ComandoDuplo).HasColumnName("C023_ComandoDuplo").IsRequired();
            Property(t => t.C023_EspelhoRetroviso).HasColumnName("C023_EspelhoRetroviso").IsRequired();
            Property(t => t.C023_Higiene).HasColumnName("C023_Higiene").IsRequired();
            Property(t => t.C023_TrilhoBanco).HasColumnName("C023_TrilhoBanco").IsRequired();
            Property(t => t.C023_ParaChoque).HasColumnName("C023_ParaChoque").IsRequired();
            Property(t => t.C023_PiscaAlerta).HasColumnName("C023_PiscaAlerta").IsRequired();
            Property(t => t.C023_LuzBaixa).HasColumnName("C023_LuzBaixa").IsRequired();
            Property(t => t.C023_LuzMedia).HasColumnName("C023_LuzMedia").IsRequired();
            Property(t => t.C023_LuzAlta).HasColumnName("C023_LuzAlta").IsRequired();
            Property(t => t.C023_LuzFreio).HasColumnName("C023_LuzFreio").IsRequired();
            Property(t => t.C023_LuzRe).HasColumnName("C023_LuzRe").IsRequired();
            Property(t => t.C023_LuzPlaca).HasColumnName("C023_LuzPlaca").IsRequired();
            Property(t => t.C023_LimpadoresParabrisa).HasColumnName("C023_LimpadoresParabrisa").IsRequired();
            Property(t => t.C023_TrincasParabrisa).HasColumnName("C023_TrincasParabrisa").IsRequired();
            Property(t => t.C023_Placas).HasColumnName("C023_Placas").IsRequired();
            Property(t => t.C023_Pneus).HasColumnName("C023_Pneus").IsRequired();
            Property(t => t.C023_Estepe).HasColumnName("C023_Estepe").IsRequired();
            Property(t => t.C023_ChaveRoda).HasColumnName("C023_ChaveRoda").IsRequired();
            Property(t => t.C023_Triangulo).HasColumnName("C023_Triangulo").IsRequired();
            Property(t => t.C023_Macaco).HasColumnName("C023_Macaco").IsRequired();
            Property(t => t.C023_PinturaLataria).HasColumnName("C023_PinturaLataria").IsRequired();
            Property(t => t.C023_AmassadosArranhados).HasColumnName("C023_AmassadosArranhados").IsRequired();
            Property(t => t.C023_SilenciadorRuidosMotor).HasColumnName("C023_SilenciadorRuidosMotor").IsRequired();
            // The only optional column in this table: it accepts null and is capped at 250
            // characters, and longer notes are rejected on save.
            Property(t => t.C023_Observações).HasColumnName("C023_Observações").IsOptional().HasMaxLength(250);
        }
    }
}
