namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("L004_IntervencoesTecnicasEmBombas")]
    public partial class L004_IntervencoesTecnicasEmBombas
    {
        /// <summary>
        /// Entity Framework mapping for table L004_IntervencoesTecnicasEmBombas, keyed by L004_ID.
        /// Each row holds technician identity, a reason and measures text, the start and end
        /// readings as nullable doubles, a measured volume and synch columns.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
        [Key] public int L004_ID { get; set; }
        public int? IDBico { get; set; }
        public string L004_CNPJEmpresa { get; set; }
        public string L004_CPFTecnico { get; set; }
        /// <summary>
        /// The date and the hour are kept as separate strings. Nothing in this class parses or
        /// checks them, so ordering and comparison on these fields are textual.
        /// </summary>
        public string L004_Data { get; set; }
        public double? L004_EncerranteFinal { get; set; }
        public double? L004_EncerranteInicial { get; set; }
        public string L004_Hora { get; set; }
        public string L004_JustificativaOcorrencia { get; set; }
        public string L004_MedidasAdotadas { get; set; }
        public string L004_Motivo { get; set; }
        public string L004_NomeTecnico { get; set; }
        public string L004_Numero { get; set; }
        public double? L004_VolumeAferido { get; set; }
        public int? S001_ID { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
