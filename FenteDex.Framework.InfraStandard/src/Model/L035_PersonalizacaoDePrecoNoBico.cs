/*
 * Holds one pair of old and new decimal values for a product and an L035_IDBico. It can optionally
 * be tied to a Clientes record through L035_IDCliente.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class L035_PersonalizacaoDePrecoNoBico {
        public int L035_ID { get; set; }
        [Required]
        [StringLength(3)]
        public string L035_IDBico { get; set; }
        [Required]
        [StringLength(14)]
        public string L035_IDProduto { get; set; }
        /// <summary>
        /// [Required] on a decimal can't fail, since the type never holds null; 0 passes.
        /// </summary>
        [Required]
        public decimal L035_Valor_Antigo { get; set; }
        [Required]
        public decimal L035_Valor_Novo { get; set; }
        [StringLength(20)]
        public string L035_IDIdentFID { get; set; }
        [StringLength(6)]
        public string L035_IDCliente { get; set; }
        /// <summary>
        /// This field and L035_StringAutomacao have no StringLength, so their length isn't checked.
        /// </summary>
        public string L035_Historico { get; set; }
        public string L035_StringAutomacao { get; set; }
    
        public virtual Clientes Clientes { get; set; }
        public virtual Produtos Produtos { get; set; }

        public L035_PersonalizacaoDePrecoNoBico()
        {
        }
    }
}
