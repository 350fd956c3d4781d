/*
 * Maps one row of seven columns, Column Order 0 to 6 with TypeName "C". IDConta and IDFornecedor
 * are plain strings with no foreign-key attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_Cartao
    {
        [Column(Order = 0, TypeName = "C")]
        public string ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Descricao { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public decimal Taxa_AM { get; set; }

        /// <summary>
        /// Qtde_Parcelas is an int, so an unset value reads as 0.
        /// </summary>
        [Column(Order = 3, TypeName = "C")]
        public int Qtde_Parcelas { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public string IDConta { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public string IDFornecedor { get; set; }

        [Column(Order = 6, TypeName = "C")]
        public bool IsAtivo { get; set; }
    }
}
