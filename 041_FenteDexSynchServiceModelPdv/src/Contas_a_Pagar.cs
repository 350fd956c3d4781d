namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Contas a Pagar")]
    public partial class Contas_a_Pagar
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Plano_Conta { get; set; }
        public int? C023_ID { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
            public DateTime? Data_Movimento { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
    }
}
