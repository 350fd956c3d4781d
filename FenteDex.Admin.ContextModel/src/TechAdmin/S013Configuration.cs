/*
 * Maps S013_CartaoIdentifid_Malote to its table. The key is a database-generated int, and C003_ID
 * is required. S013_DataEntrega is optional while S013_DataMovimento is required. The many-to-many
 * with S012 is configured from the S012 side.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S013Configuration : EntityTypeConfiguration<S013_CartaoIdentifid_Malote>
    {
        public S013Configuration()
        {
            this.ToTable("S013_CartaoIdentifid_Malote");
            this.HasKey(a => a.S013_ID);
            this.Property(a => a.S013_ID).HasColumnName("S013_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            // S013_Observacao is the only nullable text column here.
            this.Property(a => a.S013_Observacao).HasColumnName("S013_Observacao").HasColumnType("varchar(max)").HasMaxLength(250).IsOptional();
            // S013_DataEntrega is optional, which matches the nullable DateTime on the entity.
            this.Property(a => a.S013_DataEntrega).HasColumnName("S013_DataEntrega").IsOptional();
            this.Property(a => a.S013_DataMovimento).HasColumnName("S013_DataMovimento").IsRequired();            
        }
    }
}
