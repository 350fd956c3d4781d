namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("L004_IntervencoesTecnicasEmBombas")]
    public partial class L004_IntervencoesTecnicasEmBombas
    {
            public DateTime? SynchExport_Stamp { get; set; }
    }
}
