/*
 * Maps S021_ANP_Produtos with a composite key of S021_ID and S021_Nome, so the same ID may appear
 * under several names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    [Table("S021_ANP_Produtos")]
    public class S021_ANP_Produto
    {
        /// <summary>
        /// Order sets the key's column order, and Find expects its values in that order.
        /// </summary>
        [Key, Column(TypeName = "varchar", Order = 0), StringLength(9)]
        public string S021_ID { get; set; }

        [Key, Column(TypeName = "varchar", Order = 1), Required, StringLength(95)]
        public string S021_Nome { get; set; }

        [Column(TypeName = "varchar"), Required, StringLength(25)]
        public string S021_UnidadeGrandeza { get; set; }

        [Column(TypeName = "varchar"), Required, StringLength(5)]
        public string S021_UnidadeMedida { get; set; }
    }
}
