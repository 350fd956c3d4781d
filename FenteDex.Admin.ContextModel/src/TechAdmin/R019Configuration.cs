/*
 * Maps R019_C046xC045 as a link table keyed by the pair C045_ID and C046_ID, so each pairing is
 * unique.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R019Configuration : EntityTypeConfiguration<R019_C046xC045>
    {
        public R019Configuration()
        {
            this.ToTable("R019_C046xC045");
            // Neither key column is generated by the database, so both IDs must be set before
            // insert. The order of members in this anonymous type sets the order of the key
            // columns.
            this.HasKey(a => new { a.C045_ID, a.C046_ID });

            #region Propriedades

            this.Property(a => a.C045_ID)
                .HasColumnName("C045_ID")
                .IsRequired();
            
            this.Property(a => a.C046_ID)
                .HasColumnName("C046_ID")
                .IsRequired();

            #endregion
        }
    }
}
