/*
 * Holds one row of readings tied to a Movimentacoes record and a Produtos record. The double
 * fields hold figures such as L021_Abertura, L021_Fechamento and L021_VolumeVendido, but no code
 * here computes one from another.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L021_MC_Leituras {
        public int IDCaixa { get; set; }
    
        [StringLength(14)]
        public string IDProduto { get; set; }
    
        public double L021_Abertura { get; set; }
    
        public double L021_Afericao { get; set; }
    
        public double L021_CM { get; set; }

        /// <summary>
        /// Plain [Required] rejects an empty or whitespace-only name, unlike the AllowEmptyStrings
        /// fields on Impressoras_Fiscais.
        /// </summary>
        [Required]
        [StringLength(60)]
        public string L021_Combustivel { get; set; }
    
        public double L021_Fechamento { get; set; }
    
        /// <summary>
        /// L021_IDBico has no [Required], so null passes, while L021_IDBomba and L021_IDTanque
        /// below must hold non-blank text.
        /// </summary>
        [StringLength(3)]
        public string L021_IDBico { get; set; }

        [Required]
        [StringLength(3)]
        public string L021_IDBomba { get; set; }

        [Required]
        [StringLength(3)]
        public string L021_IDTanque { get; set; }
    
        public bool L021_IsDiferenca { get; set; }
    
        [StringLength(20)]
        public string L021_TanqueLMC { get; set; }
    
        public double L021_VolumeVendido { get; set; }
    
        public double L021_VPL { get; set; }
    
        public double L021_Ajuste { get; set; }

        [StringLength(3)]
        public string L021_IDFiltro { get; set; }
    
        public virtual Movimentacoes Movimentacoes { get; set; }
        public virtual Produtos Produtos { get; set; }

        public L021_MC_Leituras()
        {
        }
    }
}
