/*
 * Defines C032_MovimentoMarketing and its EF6 mapping. Each row holds a recipient string, a
 * creation time, an optional send time and optional error text, and is tied to exactly one C031
 * message through C031_ID, the side configured in C031Configuration.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C032_MovimentoMarketing
    {
        public int C032_ID { get; set; }
        public int C031_ID { get; set; }
        public string C032_Destinatario { get; set; }
        public DateTime C032_DataCriacao { get; set; }
        /// <summary>
        /// Nullable: the column stays NULL until a send time is recorded.
        /// </summary>
        public DateTime? C032_DataEnvio { get; set; }
        public string C032_Error { get; set; }

        /// <summary>
        /// Virtual so EF's proxies can lazy-load the parent message on first access.
        /// </summary>
        public virtual C031_MensagensMarketing C031_MensagensMarketing { get; set; }
    }


    class C032Configuration : EntityTypeConfiguration<C032_MovimentoMarketing>
    {
        public C032Configuration()
        {
            ToTable("C032_MovimentoMarketing");
            HasKey(a => a.C032_ID);

            Property(a => a.C032_ID).HasColumnName("C032_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C031_ID).HasColumnName("C031_ID").IsRequired();
            // Required and capped at 50 characters.
            Property(a => a.C032_Destinatario).HasColumnName("C032_Destinatario").HasMaxLength(50).IsRequired().IsRequired();
            Property(a => a.C032_DataCriacao).HasColumnName("C032_DataCriacao").IsRequired();
            Property(a => a.C032_DataEnvio).HasColumnName("C032_DataEnvio").IsOptional();
            // Unbounded non-Unicode text; NULL when no error is stored.
            Property(a => a.C032_Error).HasColumnName("C032_Error").HasColumnType("varchar(max)").IsOptional();
        }
    }
}
