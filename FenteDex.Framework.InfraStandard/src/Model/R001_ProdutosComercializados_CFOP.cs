/*
 * Entity record linking a product, through the 14-character IDProduto, to an S010_CFOP row through
 * S010_ID, with a boolean flag and a required two-character R001_Modelo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R001_ProdutosComercializados_CFOP
    {
        public int R001_ID { get; set; }
        [Required, StringLength(14)]
        public string IDProduto { get; set; }
        public bool R001_IsDentroUF { get; set; }
        [Required, StringLength(6)]
        public string S010_ID { get; set; }
        [Required, StringLength(2)]
        public string R001_Modelo { get; set; }

        public virtual Produtos Produtos { get; set; }
        public virtual S010_CFOP S010_CFOP { get; set; }
    }
}
