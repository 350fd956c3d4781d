/*
 * Entity record tying a Cartoes_de_Credito row, through ID_Cartao, to a required R011_ProdutoTef
 * string of at most 30 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R011_Cartao_TEF
    {
        public int R011_ID { get; set; }
        public int ID_Cartao { get; set; }
        [Required, StringLength(30)]
        public string R011_ProdutoTef { get; set; }

        public virtual Cartoes_de_Credito Cartoes_de_Credito { get; set; }
    }
}
