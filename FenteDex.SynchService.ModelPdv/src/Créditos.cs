namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Créditos")]
    public partial class Créditos
    {
        public string CPF_CGC { get; set; }
        [Key] public int Código { get; set; }
        public int? IDGestao { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public decimal? Valor_Prazo { get; set; }
        public decimal? Valor_Vista { get; set; }
    }
}
