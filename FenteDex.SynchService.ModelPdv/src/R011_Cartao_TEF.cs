/*
 * Maps the R011_Cartao_TEF table for Entity Framework: a database-assigned R011_ID, an int card id
 * and a product string.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R011_Cartao_TEF")]
    public partial class R011_Cartao_TEF
    {
        /// <summary>
        /// Identity key: Entity Framework reads the database's value back after insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int R011_ID { get; set; }
        public int ID_Cartao { get; set; }
        public string R011_ProdutoTef { get; set; }
    }
}
