/*
 * Defines C035_ContasBancarias and its EF6 mapping. Each account belongs to one C034 bank by its
 * three-character code. It stores agency, account, CNAB, contract, portfolio and agreement
 * strings, interest settings, instructions, flags and two optional running counters. C003 entities
 * and T003 titles may each point to an account through a nullable C035_IDContaBancaria.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C035_ContasBancarias
    {
        /// <summary>
        /// Empty sets let linked entities and titles be added to a new account without a null
        /// check.
        /// </summary>
        public C035_ContasBancarias()
        {
            this.C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
            this.T003_Titulos = new HashSet<T003_Titulos>();
        }

        public int C035_ID { get; set; }
        /// <summary>
        /// Holds a C034_ID value and mirrors its three-character limit.
        /// </summary>
        public string C034_IDBanco { get; set; }
        public string C035_Agencia { get; set; }
        public string C035_Conta { get; set; }
        public string C035_CNAB { get; set; }
        public string C035_Contrato { get; set; }
        public string C035_Carteira { get; set; }
        public string C035_Convenio { get; set; }
        /// <summary>
        /// One-character code for the interest type; C035_Juro and C035_Mora are doubles, which EF6
        /// stores as SQL float columns.
        /// </summary>
        public string C035_TipoDeJuros { get; set; }
        public double C035_Juro { get; set; }
        public double C035_Mora { get; set; }
        public string C035_Instrucoes { get; set; }
        public bool C035_Desativado { get; set; }
        public bool C035_IsConverterPecentualEmValorNaImpressao { get; set; }
        /// <summary>
        /// Nullable counters: NULL means no value has been stored yet, which differs from zero.
        /// </summary>
        public long? C035_UltimoNumeroBoleto { get; set; }
        public int? C035_UltimoNumeroRemessa { get; set; }
        public bool C035_IsContaVinculadaBoleto { get; set; }

        public virtual C034_Bancos C034_Bancos { get; set; }
        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
        public virtual ICollection<T003_Titulos> T003_Titulos { get; set; }
    }

    internal class C035Configuration : EntityTypeConfiguration<C035_ContasBancarias>
    {
        public C035Configuration()
        {
            ToTable("C035_ContasBancarias");
            HasKey(a => a.C035_ID);

            Property(a => a.C035_ID).HasColumnName("C035_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            // Must match an existing C034_ID, because the relationship in C034Configuration is
            // required.
            Property(a => a.C034_IDBanco).HasColumnName("C034_IDBanco").HasMaxLength(3).IsRequired();
            Property(a => a.C035_Agencia).HasColumnName("C035_Agencia").HasMaxLength(6).IsRequired();
            Property(a => a.C035_Conta).HasColumnName("C035_Conta").HasMaxLength(15).IsRequired();
            Property(a => a.C035_CNAB).HasColumnName("C035_CNAB").HasMaxLength(3).IsRequired();
            Property(a => a.C035_Contrato).HasColumnName("C035_Contrato").HasMaxLength(20).IsRequired();
            Property(a => a.C035_Carteira).HasColumnName("C035_Carteira").HasMaxLength(10).IsRequired();
            Property(a => a.C035_Convenio).HasColumnName("C035_Convenio").HasMaxLength(10).IsRequired();
            Property(a => a.C035_TipoDeJuros).HasColumnName("C035_TipoDeJuros").HasMaxLength(1).IsRequired();
            Property(a => a.C035_Juro).HasColumnName("C035_Juro").IsRequired();
            Property(a => a.C035_Mora).HasColumnName("C035_Mora").IsRequired();
            // Instructions are the only unbounded text here and may be NULL.
            Property(a => a.C035_Instrucoes).HasColumnName("C035_Instrucoes").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.C035_Desativado).HasColumnName("C035_Desativado").IsRequired();
            Property(a => a.C035_IsConverterPecentualEmValorNaImpressao).HasColumnName("C035_IsConverterPecentualEmValorNaImpressao").IsRequired();
            Property(a => a.C035_UltimoNumeroBoleto).HasColumnName("C035_UltimoNumeroBoleto").IsOptional();
            Property(a => a.C035_UltimoNumeroRemessa).HasColumnName("C035_UltimoNumeroRemessa").IsOptional();
            Property(a => a.C035_IsContaVinculadaBoleto).HasColumnName("C035_IsContaVinculadaBoleto").IsRequired();

            //Metodo de Exclusão no Cascata
            HasMany(a => a.C003_EntidadesDeRelacionamentos).WithOptional(a => a.C035_ContasBancarias).HasForeignKey(a => a.C035_IDContaBancaria).WillCascadeOnDelete(false);

            //Metodo de Exclusão no Cascata
            HasMany(a => a.T003_Titulos).WithOptional(a => a.C035_ContasBancarias).HasForeignKey(a => a.C035_IDContaBancaria).WillCascadeOnDelete(false);
        }
    }
}
