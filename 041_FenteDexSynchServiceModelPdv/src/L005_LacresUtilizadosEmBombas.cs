namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("L005_LacresUtilizadosEmBombas")]
    public partial class L005_LacresUtilizadosEmBombas
    {
            public DateTime? SynchExport_Stamp { get; set; }
    }
}
