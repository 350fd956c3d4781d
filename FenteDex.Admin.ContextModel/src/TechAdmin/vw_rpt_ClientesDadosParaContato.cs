/*
 * Read-only row shape for vw_rpt_ClientesDadosParaContato, keyed on five columns in Column(Order)
 * 0 to 4: C003_Nome, C001_Nome, S001_Sigla and the two flags.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_rpt_ClientesDadosParaContato
    {
        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; } // C003_CNPJ_CPF (length: 18)
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; } // C003_RazaoSocial (length: 100)
        /// <summary>
        /// No numeric id is part of the key. Two rows with the same C003_Nome, C001_Nome,
        /// S001_Sigla and flag values are therefore returned as a single tracked instance.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [StringLength(100)]
        public string C003_Nome { get; set; } // C003_Nome (length: 100)
        [StringLength(15)]
        public string C003_Telefone1 { get; set; } // C003_Telefone1 (length: 15)
        [Key]
        [Column(Order=1)]
        [StringLength(60)]
        public string C001_Nome { get; set; } // C001_Nome (length: 60)
        [Key]
        [Column(Order=2)]
        [StringLength(2)]
        public string S001_Sigla { get; set; } // S001_Sigla (length: 2)
        [StringLength(100)]
        public string C003_NomeContato { get; set; } // C003_NomeContato (length: 100)
        [Key]
        [Column(Order=3)]
        public bool C003_IsDesativado { get; set; } // C003_IsDesativado
        [Key]
        [Column(Order=4)]
        public bool C003_IsInadimplente { get; set; } // C003_IsInadimplente
    
        public vw_rpt_ClientesDadosParaContato()
        {
        }
    }
}
