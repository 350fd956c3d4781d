/*
 * Maps S012_CartaoIdentifid to its table and links it many-to-many with
 * S013_CartaoIdentifid_Malote. The link goes through the R009_S012XS013 join table, which has no
 * entity class of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S012Configuration : EntityTypeConfiguration<S012_CartaoIdentifid>
    {
        public S012Configuration()
        {
            this.ToTable("S012_CartaoIdentifid");
            this.HasKey(a => a.S012_ID);
            this.Property(a => a.S012_ID).HasColumnName("S012_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            // S012_IDCartao is required and capped at 20 characters.
            this.Property(a => a.S012_IDCartao).HasColumnName("S012_IDCartao").HasMaxLength(20).IsRequired();
            this.Property(a => a.S012_IsDesativado).HasColumnName("S012_IsDesativado").IsRequired();
            this.Property(a => a.S012_DataCadastro).HasColumnName("S012_DataCadastro").IsRequired();

            // EF manages R009_S012XS013 rows itself. Adding an item to either collection and
            // saving inserts a join row, with S012_ID as the left column and S013_ID as the right
            // one. Removing the item deletes that join row.
            this.HasMany(e => e.S013_CartaoIdentifid_Malote)
                .WithMany(e => e.S012_CartaoIdentifid)
                .Map(m => { m.ToTable("R009_S012XS013"); m.MapLeftKey("S012_ID"); m.MapRightKey("S013_ID"); });
        }
    }
}
