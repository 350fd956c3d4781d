/*
 * Maps the R013_ControleTurnoPorFuncionario table for Entity Framework as a pair of strings that
 * together form the key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R013_ControleTurnoPorFuncionario")]
    public partial class R013_ControleTurnoPorFuncionario
    {
        /// <summary>
        /// Column(Order) sets the key order, so Find takes IDFuncionario first, then IDCaixa.
        /// </summary>
        [Key, Column(Order = 0)] public string IDFuncionario { get; set; }
        [Key, Column(Order = 1)] public string IDCaixa { get; set; }
    }
}
