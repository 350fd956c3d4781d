namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;

    // Columns of the first-commit entity classes that the synch service reads and their files lack.
    public partial class T001_MeiosDePagtoUtilizadosNaECF
    {
        public DateTime? SynchPS_Stamp { get; set; }
    }
    public partial class Tanques
    {
        public DateTime? Data_Ult_Synch_Monit { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
