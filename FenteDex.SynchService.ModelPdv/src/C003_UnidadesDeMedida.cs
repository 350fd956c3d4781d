/*
 * Maps C003_UnidadesDeMedida with the unit string as its key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C003_UnidadesDeMedida")]
    public partial class C003_UnidadesDeMedida
    {
        [Key] public string C003_Unidade { get; set; }
        public string C003_Descricao { get; set; }
        /// <summary>
        /// An ordinary int column here, not the key.
        /// </summary>
        public int C003_ID { get; set; }
    }
}
