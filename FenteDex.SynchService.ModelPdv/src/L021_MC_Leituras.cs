/*
 * Entity Framework mapping for table L021_MC_Leituras, with no synch stamp. The reading values are
 * non-nullable doubles, so any that are left unset are written as 0.0.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("L021_MC_Leituras")]
    public partial class L021_MC_Leituras
    {
        [Key, Column(Order = 0)] public int IDCaixa { get; set; }
        /// <summary>
        /// This is the second part of the composite key, after IDCaixa as ordered by Column(Order).
        /// Only one row can exist per pair. Because it is a key part, EF6 rejects a null value.
        /// </summary>
        [Key, Column(Order = 1)] public string L021_IDBico { get; set; }
        public string IDProduto { get; set; }
        public double L021_Abertura { get; set; }
        public double L021_Afericao { get; set; }
        public double L021_CM { get; set; }
        public string L021_Combustivel { get; set; }
        public double L021_Fechamento { get; set; }
        public string L021_IDBomba { get; set; }
        public string L021_IDTanque { get; set; }
        public bool L021_IsDiferenca { get; set; }
        public string L021_TanqueLMC { get; set; }
        public double L021_VolumeVendido { get; set; }
        public double L021_VPL { get; set; }
        public double L021_Ajuste { get; set; }
        public string L021_IDFiltro { get; set; }
    }
}
