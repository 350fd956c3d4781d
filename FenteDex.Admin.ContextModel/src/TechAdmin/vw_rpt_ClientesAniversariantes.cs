/*
 * Read-only row shape for the report view vw_rpt_ClientesAniversariantes, mapped by data
 * annotations. Ten properties form a composite key in Column(Order) 0 to 9: C003_ID, C005_Nome,
 * C005_DataNascimento, C002_Bairro, C002_CEP, C002_Logradouro, C001_Nome, S001_Sigla, C003_Nome
 * and C005_CPF. DbSet.Find takes their values in that order.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
	using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class vw_rpt_ClientesAniversariantes
    {
        /// <summary>
        /// Several rows can share C003_ID, and they count as distinct only when another key part,
        /// such as C005_Nome or C005_CPF, differs.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; } // C003_ID
        [Key]
        [Column(Order=1)]
        [StringLength(100)]
        public string C005_Nome { get; set; } // C005_Nome (length: 100)
        [Key]
        [Column(Order=2)]
        public System.DateTime C005_DataNascimento { get; set; } // C005_DataNascimento
        [StringLength(15)]
        public string C005_Telefone { get; set; } // C005_Telefone (length: 15)
        [StringLength(15)]
        public string C005_Celular { get; set; } // C005_Celular (length: 15)
        [Key]
        [Column(Order=3)]
        [StringLength(60)]
        public string C002_Bairro { get; set; } // C002_Bairro (length: 60)
        [StringLength(10)]
        public string C002_CaixaPostal { get; set; } // C002_CaixaPostal (length: 10)
        /// <summary>
        /// As a key part, C002_CEP also decides identity. Two rows that match in all ten key
        /// columns become one tracked instance even if C002_Numero differs.
        /// </summary>
        [Key]
        [Column(Order=4)]
        [StringLength(11)]
        public string C002_CEP { get; set; } // C002_CEP (length: 11)
        [StringLength(60)]
        public string C002_Complemento { get; set; } // C002_Complemento (length: 60)
        [Key]
        [Column(Order=5)]
        [StringLength(100)]
        public string C002_Logradouro { get; set; } // C002_Logradouro (length: 100)
        [StringLength(15)]
        public string C002_Numero { get; set; } // C002_Numero (length: 15)
        [Key]
        [Column(Order=6)]
        [StringLength(60)]
        public string C001_Nome { get; set; } // C001_Nome (length: 60)
        [Key]
        [Column(Order=7)]
        [StringLength(2)]
        public string S001_Sigla { get; set; } // S001_Sigla (length: 2)
        [Key]
        [Column(Order=8)]
        [StringLength(100)]
        public string C003_Nome { get; set; } // C003_Nome (length: 100)
        [StringLength(100)]
        public string C003_RazaoSocial { get; set; } // C003_RazaoSocial (length: 100)
        [Key]
        [Column(Order=9)]
        [StringLength(14)]
        public string C005_CPF { get; set; } // C005_CPF (length: 14)
    
        /// <summary>
        /// EF uses this parameterless constructor to materialize report rows.
        /// </summary>
        public vw_rpt_ClientesAniversariantes()
        {
        }
    }
}
