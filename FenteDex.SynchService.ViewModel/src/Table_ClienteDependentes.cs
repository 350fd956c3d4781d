/*
 * Maps one row of eight columns, Column Order 0 to 7 with TypeName "C". Its own string ID comes
 * first, then IDCliente linking it by value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_ClienteDependentes
    {
        [Column(Order = 0, TypeName = "C")]
        public string ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string IDCliente { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string Nome { get; set; }

        /// <summary>
        /// Placa, Veiculo, Marca and Cor are free strings with no length or format attribute.
        /// </summary>
        [Column(Order = 3, TypeName = "C")]
        public string Placa { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public string Veiculo { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public string Marca { get; set; }

        [Column(Order = 6, TypeName = "C")]
        public string Cor { get; set; }

        [Column(Order = 7, TypeName = "C")]
        public bool IsAtivo { get; set; }

    }
}
