/*
 * Maps R016_C042xAX001 as a pure link table. Its key is the pair AX001_Id and C042_Id, so each
 * pairing is stored at most once.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R016Configuration : EntityTypeConfiguration<R016_C042xAX001>
    {
        public R016Configuration()
        {
            ToTable("R016_C042xAX001");
            // The key mixes an int column and a Guid column. Neither is generated by the database,
            // so both must be set before insert.
            HasKey(a => new { a.AX001_Id, a.C042_Id });

            #region Propriedades

            Property(a => a.AX001_Id)
                .HasColumnName("AX001_Id")
                .IsRequired();

            Property(a => a.C042_Id)
                .HasColumnName("C042_Id")
                .IsRequired();

            #endregion
        }
    }
}
