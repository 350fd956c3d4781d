/*
 * Maps the NotasFiscais_Itens table for Entity Framework as a pair of ints that together form the
 * key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("NotasFiscais_Itens")]
    public partial class NotasFiscais_Itens
    {
        /// <summary>
        /// Column(Order) fixes the key order, so Find takes Codigo_NF first, then Codigo_Venda.
        /// </summary>
        [Key, Column(Order = 0)] public int Codigo_NF { get; set; }
        [Key, Column(Order = 1)] public int Codigo_Venda { get; set; }
    }
}
