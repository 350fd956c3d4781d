/*
 * Maps the C010 entity to its table, keyed by C003_ID, with a required C010_DataNascimento, a
 * required decimal value and an optional C017_ID.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;

    internal class C010Configuration : EntityTypeConfiguration<C010_SobreFuncionarios>
    {
        public C010Configuration()
        {
            ToTable("C010_SobreFuncionarios");
            HasKey(a => a.C003_ID);
            Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();

            Property(e => e.C010_DataNascimento).HasColumnName("C010_DataNascimento").IsRequired();

            // decimal(8,2) holds eight digits with two after the point, so the largest storable
            // value is 999999.99.
            Property(e => e.C010_Valor).HasColumnName("C010_Valor").IsRequired().HasColumnType("decimal").HasPrecision(8, 2);

            Property(a => a.C017_ID).HasColumnName("C017_ID").IsOptional();

        }
    }
}
