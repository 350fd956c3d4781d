/*
 * Entity Framework mapping for table L005_LacresUtilizadosEmBombas, keyed by L005_ID. Each row
 * carries a number, date and hour, their replacement counterparts, and synch columns.
 */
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
        [Key] public int L005_ID { get; set; }
        public int? IDBomba { get; set; }
        /// <summary>
        /// This has the same name and type as the key of L004_IntervencoesTecnicasEmBombas. No
        /// navigation property or ForeignKey attribute ties the two tables here.
        /// </summary>
        public int? L004_ID { get; set; }
        public string L005_Data { get; set; }
        public string L005_DataTroca { get; set; }
        public string L005_Hora { get; set; }
        public string L005_Numero { get; set; }
        public string L005_NumeroTroca { get; set; }
        public int? S001_ID { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
