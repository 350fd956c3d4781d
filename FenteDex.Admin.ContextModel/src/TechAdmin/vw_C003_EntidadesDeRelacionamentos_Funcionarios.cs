/*
 * Read-only row shape for vw_C003_EntidadesDeRelacionamentos_Funcionarios, mapped by data
 * annotations, with a seven-part composite key in Column(Order) 0 to 6.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_C003_EntidadesDeRelacionamentos_Funcionarios
    {
        /// <summary>
        /// None marks the key values as read from the view, not generated on insert.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; } // C003_ID
        [Key]
        [Column(Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C004_ID { get; set; } // C004_ID
        [Key]
        [Column(Order=2)]
        [StringLength(60)]
        public string C004_Descricao { get; set; } // C004_Descricao (length: 60)
        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; } // C003_CNPJ_CPF (length: 18)
        [Key]
        [Column(Order=3)]
        [StringLength(100)]
        public string C003_Nome { get; set; } // C003_Nome (length: 100)
        [StringLength(15)]
        public string C003_Telefone1 { get; set; } // C003_Telefone1 (length: 15)
        [StringLength(15)]
        public string C003_Telefone2 { get; set; } // C003_Telefone2 (length: 15)
        /// <summary>
        /// The decimal C010_Valor is key part 4. Two rows that differ only in this value are
        /// distinct entities, while rows equal in all seven key values collapse into one tracked
        /// instance.
        /// </summary>
        [Key]
        [Column(Order=4)]
        public decimal C010_Valor { get; set; } // C010_Valor
        [Key]
        [Column(Order=5)]
        public bool C003_IsDesativado { get; set; } // C003_IsDesativado
        [Key]
        [Column(Order=6)]
        public System.DateTime C003_DataCadastro { get; set; } // C003_DataCadastro
        /// <summary>
        /// Nullable int outside the key, so a null here leaves identity unchanged.
        /// </summary>
        public int? C002_ID { get; set; } // C002_ID
    
        public vw_C003_EntidadesDeRelacionamentos_Funcionarios()
        {
        }
    }
}
