/*
 * Maps one row of the "Plano de Contas" table for Entity Framework: a string Código key, a
 * description, four bool flags and a synch stamp.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Plano de Contas")]
    public partial class Plano_de_Contas
    {
        /// <summary>
        /// String key with no generation option, so the caller supplies it before inserting.
        /// </summary>
        [Key] public string Código { get; set; }
        public bool Básico { get; set; }
        public string Descrição { get; set; }
        public bool Supervisor { get; set; }
        public bool SemPartida { get; set; }
        public bool Desativado { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
    }
}
