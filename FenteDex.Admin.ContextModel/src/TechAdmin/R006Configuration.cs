/*
 * Maps the financial terms of a contract to R006_SobreFinanceiro; every column is required and the
 * key repeats the contract's two ids, making each row the optional one-to-one companion of a
 * contract row.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class R006Configuration : EntityTypeConfiguration<R006_SobreFinanceiro> {
        public R006Configuration() {
            this.ToTable("R006_SobreFinanceiro");
            
            // Because the key equals the contract key, a contract has at most one financial row,
            // and it is removed with the contract.
            this.HasKey(a => new { a.C003_ID, a.C006_ID });
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            // The indexer id is mandatory, so each financial row must name an indexer.
            this.Property(a => a.C007_ID).HasColumnName("C007_ID").IsRequired();
            this.Property(a => a.R006_DataAssinaturaDoContrato).HasColumnName("R006_DataAssinaturaDoContrato").IsRequired();
            this.Property(a => a.R006_DataPrimeiraCobranca).HasColumnName("R006_DataPrimeiraCobranca").IsRequired();
            this.Property(a => a.R006_DiaParaCobranca).HasColumnName("R006_DiaParaCobranca").IsRequired();
            this.Property(a => a.R006_IndexadorQuantidade).HasColumnName("R006_IndexadorQuantidade").IsRequired();
            // The percentage is a floating-point double, so fractional rates are stored
            // approximately.
            this.Property(a => a.R006_IndexadorPercentual).HasColumnName("R006_IndexadorPercentual").IsRequired();
            this.Property(a => a.R006_IsCobrarTaxaRenovacaoContratual).HasColumnName("R006_IsCobrarTaxaRenovacaoContratual").IsRequired();
            this.Property(a => a.R006_IsDescontado).HasColumnName("R006_IsDescontado").IsRequired();
            this.Property(a => a.R006_IsEmitirNF).HasColumnName("R006_IsEmitirNF").IsRequired();
            this.Property(a => a.R006_IsEmitirRecibo).HasColumnName("R006_IsEmitirRecibo").IsRequired();
            this.Property(a => a.R006_IsIncluirNaCobranca).HasColumnName("R006_IsIncluirNaCobranca").IsRequired();

        }
    }
}
