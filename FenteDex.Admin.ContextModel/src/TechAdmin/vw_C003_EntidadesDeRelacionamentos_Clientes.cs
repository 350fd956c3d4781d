/*
 * Read-only row shape for vw_C003_EntidadesDeRelacionamentos_Clientes, mapped by data annotations
 * rather than a fluent configuration. Eleven properties marked Key form a composite key in
 * Column(Order) 0 to 10. Every nullable column stays outside that key. EF identifies a row only by
 * all eleven values, so a tracking query that returns two rows equal in all of them yields the
 * same object twice, even when other columns differ.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_C003_EntidadesDeRelacionamentos_Clientes
    {
        /// <summary>
        /// Order 0 makes this the first argument to DbSet.Find, which takes all eleven key values
        /// in Order sequence, as in Find(C003_ID, C003_Nome, C002_ID, C001_ID, ...). None tells EF
        /// the value comes from the view and is not generated.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; } // C003_ID
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; } // C003_RazaoSocial (length: 100)
        [Key]
        [Column(Order=1)]
        [StringLength(100)]
        public string C003_Nome { get; set; } // C003_Nome (length: 100)
        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; } // C003_CNPJ_CPF (length: 18)
        [StringLength(20)]
        public string C003_IE { get; set; } // C003_IE (length: 20)
        [StringLength(15)]
        public string C003_Telefone1 { get; set; } // C003_Telefone1 (length: 15)
        [Key]
        [Column(Order=2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C002_ID { get; set; } // C002_ID
        [Key]
        [Column(Order=3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C001_ID { get; set; } // C001_ID
        [Key]
        [Column(Order=4)]
        [StringLength(60)]
        public string C001_Nome { get; set; } // C001_Nome (length: 60)
        [Key]
        [Column(Order=5)]
        [StringLength(2)]
        public string S001_Sigla { get; set; } // S001_Sigla (length: 2)
        [Key]
        [Column(Order=6)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C004_ID { get; set; } // C004_ID
        [Key]
        [Column(Order=7)]
        public System.DateTime C003_DataCadastro { get; set; } // C003_DataCadastro
        /// <summary>
        /// Nullable and outside the key, so a null here never affects row identity.
        /// </summary>
        public System.DateTime? C003_DataDesativacao { get; set; } // C003_DataDesativacao
        [StringLength(1000)]
        public string C003_MotivoDesativacao { get; set; } // C003_MotivoDesativacao (length: 1000)
        [Key]
        [Column(Order=8)]
        public bool C003_IsDesativado { get; set; } // C003_IsDesativado
        [Key]
        [Column(Order=9)]
        public bool C003_IsInadimplente { get; set; } // C003_IsInadimplente
        /// <summary>
        /// Order 10 makes this the last key part, and changing any Order value changes the argument
        /// order Find expects.
        /// </summary>
        [Key]
        [Column(Order=10)]
        [StringLength(14)]
        public string C005_CPF { get; set; } // C005_CPF (length: 14)
        [StringLength(100)]
        public string C015_Nome { get; set; } // C015_Nome (length: 100)
        [StringLength(15)]
        public string C003_LocalArquivo { get; set; } // C003_LocalArquivo (length: 15)
        [StringLength(100)]
        public string R004_Build { get; set; } // R004_Build (length: 100)
        [StringLength(50)]
        public string C027_Nome { get; set; } // C027_Nome (length: 50)
        /// <summary>
        /// Every column from here down is nullable and outside the key, so nulls in them leave
        /// identity unchanged.
        /// </summary>
        public bool? C003_DfeIsBloqueio { get; set; } // C003_DfeIsBloqueio
        public int? C003_DfeQtdePendente { get; set; } // C003_DfeQtdePendente
        public System.DateTime? C003_DfeUltimaComunicacao { get; set; } // C003_DfeUltimaComunicacao
        public int? C035_IDContaBancaria { get; set; } // C035_IDContaBancaria
        public int? C003_CRT { get; set; } // C003_CRT
        public bool? C003_CertificadoNoBanco { get; set; } // C003_CertificadoNoBanco
        public System.DateTime? C003_VencimentoCertificado { get; set; } // C003_VencimentoCertificado
        public int? C003_AutomacaoModelo { get; set; } // C003_AutomacaoModelo
    
        /// <summary>
        /// EF uses this parameterless constructor to materialize rows from the view.
        /// </summary>
        public vw_C003_EntidadesDeRelacionamentos_Clientes()
        {
        }
    }
}
