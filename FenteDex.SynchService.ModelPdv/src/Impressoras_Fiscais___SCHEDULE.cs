namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Impressoras Fiscais - SCHEDULE")]
    public partial class Impressoras_Fiscais___SCHEDULE
    {
        public string ComandoECF { get; set; }
        [Key] public int Código { get; set; }
        public int? Código_ECF { get; set; }
    }
}
