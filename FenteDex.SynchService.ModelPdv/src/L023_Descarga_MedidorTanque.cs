/*
 * Entity Framework mapping for table L023_Descarga_MedidorTanque. Each row holds an initial and a
 * final reading with date, volume and optional details. It also carries the raw
 * L023_StringDescarga text, a SynchPS_Stamp, and a Tanques navigation.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("L023_Descarga_MedidorTanque")]
    public partial class L023_Descarga_MedidorTanque
    {
        /// <summary>
        /// The database assigns this identity value on insert, and EF6 reads it back after
        /// SaveChanges. Any value set before saving is not sent.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int L023_ID { get; set; }
        public string L023_IDMedidor { get; set; }
        public string L023_IDTanque { get; set; }
        /// <summary>
        /// The three dates here are non-nullable. If one is never assigned it holds
        /// DateTime.MinValue, and that value is what gets written.
        /// </summary>
        public DateTime L023_Data { get; set; }
        public DateTime L023_Data_Inicial { get; set; }
        public double L023_Volume_Inicial { get; set; }
        public double? L023_Volume_20C_Inicial { get; set; }
        public double? L023_Volume_Agua_Inicial { get; set; }
        public double? L023_Temperatura_Inicial { get; set; }
        public double? L023_Altura_Produto_Inicial { get; set; }
        public DateTime L023_Data_Final { get; set; }
        public double L023_Volume_Final { get; set; }
        public double? L023_Volume_20C_Final { get; set; }
        public double? L023_Volume_Agua_Final { get; set; }
        public double? L023_Temperatura_Final { get; set; }
        public double? L023_Altura_Produto_Final { get; set; }
        public string L023_StringDescarga { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public virtual Tanques Tanques { get; set; }
    }
}
