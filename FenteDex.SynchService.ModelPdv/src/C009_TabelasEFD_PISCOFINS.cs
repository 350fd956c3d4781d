/*
 * Maps C009_TabelasEFD_PISCOFINS: each row has a code, a parent code, a CST, a description and a
 * group flag.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C009_TabelasEFD_PISCOFINS")]
    public partial class C009_TabelasEFD_PISCOFINS
    {
        /// <summary>
        /// Identity: the database assigns the id when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int C009_ID { get; set; }
        public string C009_Codigo { get; set; }
        public string C009_CodigoPai { get; set; }
        public string C009_CST { get; set; }
        public string C009_Descricao { get; set; }
        /// <summary>
        /// Required bool, unlike the nullable flags in most other tables.
        /// </summary>
        public bool C009_IsGrupo { get; set; }
    }
}
