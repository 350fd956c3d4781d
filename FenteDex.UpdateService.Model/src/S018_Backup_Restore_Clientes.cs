/*
 * Maps a row of S018_Backup_Restore_Clientes: a dated, required status with optional info and
 * error text. Each row links one S017_Backup_Restore_Status to one C003_Entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    [Table("S018_Backup_Restore_Clientes")]
    public class S018_Backup_Restore_Clientes
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("S018_ID")]
        public int S018_ID { get; set; }
        /// <summary>
        /// EF pairs this with S017_Backup_Restore_Status by naming convention, because it matches
        /// that class's key name, S017_ID.
        /// </summary>
        [Column("S017_ID")]
        public int S017_ID { get; set; }
        [Column("C003_ID")]
        public int C003_ID { get; set; }
        [Column("S018_Data")]
        public DateTime S018_Data { get; set; }
        [Column("S018_Status"), Required, MaxLength(100)]
        public string S018_Status { get; set; }
        [Column("S018_Info"), MaxLength(100)]
        public string S018_Info { get; set; }
        /// <summary>
        /// It has no MaxLength, so the annotations put no limit on the length of the error text.
        /// </summary>
        [Column("S018_Erro")]
        public string S018_Erro { get; set; }
        public C003_Entity C003_Entity { get; set; }

        public S017_Backup_Restore_Status S017_Backup_Restore_Status { get; set; }
    }
}
