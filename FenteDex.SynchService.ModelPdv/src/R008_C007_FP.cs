namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("R008_C007_FP")]
    public partial class R008_C007_FP
    {
    }
}
