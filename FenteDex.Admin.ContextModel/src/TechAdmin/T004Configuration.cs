/*
 * Declares a product activation record and its Entity Framework 6 mapping. The three integer IDs
 * together form the key with no database generation, so the caller supplies all three. Each row
 * keeps the previous and current expiration dates, a movement timestamp, two flags and an optional
 * user name of up to 30 characters.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class T004_AtivacoesDeProdutos
    {
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public int R007_ID { get; set; }
        public System.DateTime T004_DataDeExpiracaoAnterior { get; set; }
        public System.DateTime T004_DataDeExpiracaoAtual { get; set; }
        public System.DateTime T004_DataHora_Movimento { get; set; }
        public bool T004_IsCarencia { get; set; }
        public bool T004_IsWSLicense { get; set; }
        public string T004_Usuario { get; set; }
     
        public virtual R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes { get; set; }
    }

    internal class T004Configuration : EntityTypeConfiguration<T004_AtivacoesDeProdutos>
    {
        public T004Configuration()
        {
            //Table & Column Mappings
            this.ToTable("T004_AtivacoesDeProdutos");
            // Composite key: rows (1, 2, 3) and (1, 2, 4) can coexist, but a second row for (1, 2,
            // 3) violates the key.
            this.HasKey(a => new { a.C003_ID, a.C006_ID, a.R007_ID });
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            this.Property(a => a.R007_ID).HasColumnName("R007_ID").IsRequired();
            this.Property(a => a.T004_DataDeExpiracaoAnterior).HasColumnName("T004_DataDeExpiracaoAnterior").IsRequired();
            this.Property(a => a.T004_DataDeExpiracaoAtual).HasColumnName("T004_DataDeExpiracaoAtual").IsRequired();
            this.Property(a => a.T004_DataHora_Movimento).HasColumnName("T004_DataHora_Movimento").IsRequired();
            this.Property(a => a.T004_IsCarencia).HasColumnName("T004_IsCarencia").IsRequired();
            this.Property(a => a.T004_IsWSLicense).HasColumnName("T004_IsWSLicense").IsRequired();
            this.Property(a => a.T004_Usuario).HasColumnName("T004_Usuario").HasMaxLength(30).IsOptional();
        }
    }
}
