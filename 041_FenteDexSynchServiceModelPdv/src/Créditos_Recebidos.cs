namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Créditos Recebidos")]
    public partial class Créditos_Recebidos
    {
            public virtual Códigos_da_Gestão Códigos_da_Gestão { get; set; }
        public int? IDGestao { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        [Key] public Guid Synch_ID { get; set; }
    }
}
