/*
 * Read-only row shape for vw_rpt_ClientesParaDescontoTitulo, keyed on C003_IsInadimplente,
 * C006_Descricao, C006_Versao and C003_Nome in Column(Order) 0 to 3.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_rpt_ClientesParaDescontoTitulo
    {
        [Key]
        [Column(Order=0)]
        public bool C003_IsInadimplente { get; set; } // C003_IsInadimplente
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; } // C003_RazaoSocial (length: 100)
        [Key]
        [Column(Order=1)]
        [StringLength(30)]
        public string C006_Descricao { get; set; } // C006_Descricao (length: 30)
        [Key]
        [Column(Order=2)]
        [StringLength(10)]
        public string C006_Versao { get; set; } // C006_Versao (length: 10)
        [Key]
        [Column(Order=3)]
        [StringLength(100)]
        public string C003_Nome { get; set; } // C003_Nome (length: 100)
        /// <summary>
        /// Nullable double outside the key with no length rule. Rows equal in all four key columns
        /// but differing in Valor still collapse into one tracked instance.
        /// </summary>
        public double? Valor { get; set; } // Valor
    
        public vw_rpt_ClientesParaDescontoTitulo()
        {
        }
    }
}
