/*
 * Maps one row of six columns, Column Order 0 to 5 with TypeName "C". Its ID is an int, while
 * IDCliente and IDProduto are strings, and TipoDesconto is free text beside the decimal Valor.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_ClienteValorPersonalizado
    {
        [Column(Order = 0, TypeName = "C")]
        public int ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string IDCliente { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string IDProduto { get; set; }

        [Column(Order = 3, TypeName = "C")]
        public decimal Valor { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public string TipoDesconto { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public bool IsAtivo { get; set; }

    }
}
