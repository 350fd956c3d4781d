/*
 * Entity mapped to Turnos with the string key Código, optional Hora_Inicial and Hora_Final,
 * nullable Desativado, RespeitarHorarioAbertura, RespeitarHorarioFechamento and
 * RestritoAdministrador flags, MultiCaixa_Bicos text and a Funcionários collection.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("Turnos")]
    public partial class Turnos
    {
        public Turnos()
        {
            // Funcionários starts empty rather than null.
            this.Funcionários = new HashSet<Funcionários>();
        }
    
        [Key]
        public string Código { get; set; }
        public Nullable<System.DateTime> Hora_Final { get; set; }
        public Nullable<System.DateTime> Hora_Inicial { get; set; }
        /// <summary>
        /// All four flags are nullable bools, so each can be null beside true and false, and
        /// callers must treat null explicitly.
        /// </summary>
        public Nullable<bool> Desativado { get; set; }
        public Nullable<bool> RespeitarHorarioAbertura { get; set; }
        public Nullable<bool> RespeitarHorarioFechamento { get; set; }
        public Nullable<bool> RestritoAdministrador { get; set; }
        public string MultiCaixa_Bicos { get; set; }
    
        public virtual ICollection<Funcionários> Funcionários { get; set; }
    }
}
