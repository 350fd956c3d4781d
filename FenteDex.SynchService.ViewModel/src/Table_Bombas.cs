/*
 * Maps one row of nine columns, numbered by Column Order 0 to 8 in declaration order, each tagged
 * with TypeName "C".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_Bombas
    {
        [Column(Order = 0, TypeName = "C")]
        public string ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Bomba { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string IDTanque { get; set; }

        /// <summary>
        /// ValorVenda and ValorCusto are non-nullable decimals, so a value left unset reads as 0
        /// rather than null.
        /// </summary>
        [Column(Order = 3, TypeName = "C")]
        public decimal ValorVenda { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public decimal ValorCusto { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public string BombaFabricante { get; set; }

        [Column(Order = 6, TypeName = "C")]
        public string BombaModelo { get; set; }

        [Column(Order = 7, TypeName = "C")]
        public string BombaSerie { get; set; }

        /// <summary>
        /// IsAtivo is a plain bool, so a row built without it is false.
        /// </summary>
        [Column(Order = 8, TypeName = "C")]
        public bool IsAtivo { get; set; }
    }
}
