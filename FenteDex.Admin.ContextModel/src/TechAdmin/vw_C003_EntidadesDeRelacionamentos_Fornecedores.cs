/*
 * Read-only row shape for vw_C003_EntidadesDeRelacionamentos_Fornecedores, mapped by data
 * annotations. Nine properties marked Key form a composite key in Column(Order) 0 to 8. EF treats
 * two rows as one entity only when all nine values match, and a tracking query returns such
 * duplicates as one shared instance.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_C003_EntidadesDeRelacionamentos_Fornecedores
    {
        /// <summary>
        /// First of the nine Find arguments, which follow Order sequence: C003_ID, C003_Nome,
        /// C002_ID, C001_ID, C001_Nome, S001_Sigla, C004_ID, C003_DataCadastro, C003_IsDesativado.
        /// None keeps EF from treating this value as generated.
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
        /// Nullable, so it stays outside the key, unlike the non-nullable C003_DataCadastro.
        /// </summary>
        public System.DateTime? C003_DataDesativacao { get; set; } // C003_DataDesativacao
        [StringLength(1000)]
        public string C003_MotivoDesativacao { get; set; } // C003_MotivoDesativacao (length: 1000)
        [Key]
        [Column(Order=8)]
        public bool C003_IsDesativado { get; set; } // C003_IsDesativado
    
        public vw_C003_EntidadesDeRelacionamentos_Fornecedores()
        {
        }
    }
}
