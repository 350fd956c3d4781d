/*
 * Maps the Cargos table, keyed by an identity Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cargos")]
    public partial class Cargos
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Descrição { get; set; }
        /// <summary>
        /// Nullable, while IsCobrador below is a required bool.
        /// </summary>
        public bool? Vendedor { get; set; }
        public bool IsCobrador { get; set; }
    }
}
