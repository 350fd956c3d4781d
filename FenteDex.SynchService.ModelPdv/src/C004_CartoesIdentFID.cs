/*
 * Maps C004_CartoesIdentFID, keyed by the string C004_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C004_CartoesIdentFID")]
    public partial class C004_CartoesIdentFID
    {
        [Key] public string C004_ID { get; set; }
        /// <summary>
        /// Both flags and the count are nullable, so null is a possible value distinct from false
        /// or zero.
        /// </summary>
        public bool? C004_Desativado { get; set; }
        public string C004_Nivel { get; set; }
        public string C004_Permissao { get; set; }
        public int? C004_QtdeDeAbastecimentosEmAberto { get; set; }
    }
}
