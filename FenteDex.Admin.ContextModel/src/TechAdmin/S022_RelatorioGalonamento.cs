/*
 * A received-quantity row for one C003 entity. It holds a receipt date, an optional fuel text, a
 * numeric quantity, an automation flag and an optional period text. S022Configuration maps the
 * identity key and the column rules.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S022_RelatorioGalonamento
    {
        public int S022_ID { get; set; }
        public int C003_ID { get; set; }
        public DateTime S022_DataRecebimento { get; set; }
        public string S022_Combustivel { get; set; }
        /// <summary>
        /// A double, so quantities are stored as floating point, not exact decimals.
        /// </summary>
        public double S022_Qtde { get; set; }
        public bool S022_IsAutomacao { get; set; }
        /// <summary>
        /// Optional and capped at 7 characters by the configuration.
        /// </summary>
        public string S022_Periodo { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }

    internal class S022Configuration : EntityTypeConfiguration<S022_RelatorioGalonamento>
    {
        public S022Configuration()
        {
            ToTable("S022_RelatorioGalonamento");
            HasKey<int>(a => a.S022_ID);

            Property(a => a.S022_ID)
                .HasColumnName("S022_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            // Required foreign key value for the C003 navigation property.
            Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            Property(a => a.S022_DataRecebimento)
              .HasColumnName("S022_DataRecebimento")
              .IsRequired();

            // The fuel text is optional, up to 100 characters.
            Property(a => a.S022_Combustivel)
               .HasColumnName("S022_Combustivel")
               .HasMaxLength(100)
               .IsOptional();

            Property(a => a.S022_Qtde)
              .HasColumnName("S022_Qtde")
              .IsRequired();

            // Required bit, so every row states whether it came from automation.
            Property(a => a.S022_IsAutomacao)
              .HasColumnName("S022_IsAutomacao")
              .IsRequired();

            Property(a => a.S022_Periodo)
                .HasColumnName("S022_Periodo")
                .HasMaxLength(7)
                .IsOptional();
        }
    }
}
