/*
 * Maps one row of six columns, Column Order 0 to 5 with TypeName "C". There is no ID of its own,
 * only IDCliente, and nothing here stops rows from sharing one IDCliente.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_ClienteContatos
    {
        [Column(Order = 0, TypeName = "C")]
        public string IDCliente { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Telefone { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string Contato { get; set; }

        [Column(Order = 3, TypeName = "C")]
        public string Email { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public bool IsEnvioNFe { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public bool IsAtivo { get; set; }

    }
}
