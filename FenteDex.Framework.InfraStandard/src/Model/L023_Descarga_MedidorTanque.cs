/*
 * Holds one measured discharge into a tank as a start snapshot and an end snapshot: each side has
 * a required timestamp and volume, plus optional corrected volume, water, temperature and height
 * readings. Unlike L015_Inventario_MedidorTanque, this class states its table name and key
 * explicitly and adds two sync fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    [Table("L023_Descarga_MedidorTanque")]
    public class L023_Descarga_MedidorTanque {
        public L023_Descarga_MedidorTanque() {
        }


        /// <summary>
        /// [Key] marks L023_ID as the primary key explicitly rather than leaving it to naming
        /// conventions.
        /// </summary>
        [Column("L023_ID")]
        [Key]
        public int L023_ID { get; set; }

        [Required]
        [StringLength(5)]
        [Column("L023_IDMedidor")]
        public string L023_IDMedidor { get; set; }

        [Required]
        [StringLength(3)]
        [Column("L023_IDTanque")]
        public string L023_IDTanque { get; set; }

        [Required]
        [Column("L023_Data")]
        public System.DateTime L023_Data { get; set; }

        /// <summary>
        /// The start and end values are separate required fields. Nothing here checks that
        /// L023_Data_Final comes after L023_Data_Inicial, or that the two volumes differ.
        /// </summary>
        [Required]
        [Column("L023_Data_Inicial")]
        public System.DateTime L023_Data_Inicial { get; set; }

        [Required]
        [Column("L023_Volume_Inicial")]
        public double L023_Volume_Inicial { get; set; }

        [Column("L023_Volume_20C_Inicial")]
        public Nullable<double> L023_Volume_20C_Inicial { get; set; }

        [Column("L023_Volume_Agua_Inicial")]
        public Nullable<double> L023_Volume_Agua_Inicial { get; set; }

        [Column("L023_Temperatura_Inicial")]
        public Nullable<double> L023_Temperatura_Inicial { get; set; }

        [Column("L023_Altura_Produto_Inicial")]
        public Nullable<double> L023_Altura_Produto_Inicial { get; set; }

        [Required]
        [Column("L023_Data_Final")]
        public System.DateTime L023_Data_Final { get; set; }

        [Required]
        [Column("L023_Volume_Final")]
        public double L023_Volume_Final { get; set; }

        [Column("L023_Volume_20C_Final")]
        public Nullable<double> L023_Volume_20C_Final { get; set; }

        [Column("L023_Volume_Agua_Final")]
        public Nullable<double> L023_Volume_Agua_Final { get; set; }

        [Column("L023_Temperatura_Final")]
        public Nullable<double> L023_Temperatura_Final { get; set; }

        [Column("L023_Altura_Produto_Final")]
        public Nullable<double> L023_Altura_Produto_Final { get; set; }

        /// <summary>
        /// Optional: null passes, and text longer than 120 characters fails validation.
        /// </summary>
        [Column("L023_StringDescarga")]
        [StringLength(120)]
        public string L023_StringDescarga { get; set; }

        /// <summary>
        /// Nullable, so a row not yet stamped holds null; Synch_ID below is a non-nullable Guid.
        /// </summary>
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        public System.Guid Synch_ID { get; set; }

        public virtual Tanques Tanques { get; set; }
    }
}
