/*
 * Maps one row of six columns, Column Order 0 to 5 with TypeName "C". CodigoBanco, CodigoAgencia
 * and CodigoContaCorrente are strings, so any leading zeros are kept as typed.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_Conta
    {
        [Column(Order = 0, TypeName = "C")]
        public string ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Descricao { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string CodigoBanco { get; set; }

        [Column(Order = 3, TypeName = "C")]
        public string CodigoAgencia { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public string CodigoContaCorrente { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public bool IsAtivo { get; set; }
    }
}
