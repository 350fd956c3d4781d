/*
 * Links a Movimentacoes record to a product and a tank by identifier only. Every string field here
 * is optional to validation, and the 3-character caps match the tank ids used in the other files.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L022_MC_Tanques {
        public int IDCaixa { get; set; }
    
        [StringLength(14)]
        public string IDProduto { get; set; }
    
        [StringLength(3)]
        public string L022_IDTanque { get; set; }

        [StringLength(3)]
        public string L022_IDFiltro { get; set; }
    
        public virtual Movimentacoes Movimentacoes { get; set; }
        public virtual Produtos Produtos { get; set; }

        public L022_MC_Tanques()
        {
        }
    }
}
