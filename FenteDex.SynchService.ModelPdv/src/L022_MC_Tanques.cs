/*
 * Entity Framework mapping for table L022_MC_Tanques, keyed by IDCaixa, IDProduto and
 * L022_IDTanque in that order. Only one row exists per combination.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("L022_MC_Tanques")]
    public partial class L022_MC_Tanques
    {
        [Key, Column(Order = 0)] public int IDCaixa { get; set; }
        [Key, Column(Order = 1)] public string IDProduto { get; set; }
        [Key, Column(Order = 2)] public string L022_IDTanque { get; set; }
        public string L022_IDFiltro { get; set; }
    }
}
