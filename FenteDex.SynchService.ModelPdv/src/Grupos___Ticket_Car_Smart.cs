namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Grupos - Ticket Car Smart")]
    public partial class Grupos___Ticket_Car_Smart
    {
        [Key] public string Código { get; set; }
        public virtual System.Collections.Generic.ICollection<SubGrupos___Ticket_Car_Smart> SubGrupos___Ticket_Car_Smart { get; set; }
    }
}
