/*
 * Maps the R001_ProdutosComercializados_CFOP table for Entity Framework: a database-assigned
 * R001_ID plus a product id, an in-state flag, S010_ID and a model string.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R001_ProdutosComercializados_CFOP")]
    public partial class R001_ProdutosComercializados_CFOP
    {
        /// <summary>
        /// Identity key: it is set by the database on insert, not by the caller.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int R001_ID { get; set; }
        public string IDProduto { get; set; }
        public bool R001_IsDentroUF { get; set; }
        public string S010_ID { get; set; }
        public string R001_Modelo { get; set; }
    }
}
