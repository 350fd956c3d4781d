/*
 * Maps a row of S017_Backup_Restore_Status: server, database, folder and version strings, restore,
 * error and client counters, a next-check time, and the S018_Backup_Restore_Clientes rows that
 * point back to it through S017_ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    [Table("S017_Backup_Restore_Status")]
    public class S017_Backup_Restore_Status
    {
        public S017_Backup_Restore_Status()
        {
            // Starts each new instance with an empty set, so child rows can be added without a
            // null check.
            this.S018_Backup_Restore_Clientes = new HashSet<S018_Backup_Restore_Clientes>();
        }
        /// <summary>
        /// EF leaves this column out of inserts and reads back the value the database generates.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("S017_ID")]
        public int S017_ID { get; set; }
        [Column("S017_Servidor"), Required, MaxLength(40)]
        public string S017_Servidor { get; set; }
        [Column("S017_Banco_Dados"), Required, MaxLength(40)]
        public string S017_Banco_Dados { get; set; }
        [Column("S017_Pasta"), Required, MaxLength(60)]
        public string S017_Pasta { get; set; }
        [Column("S017_Versao"), Required, MaxLength(20)]
        public string S017_Versao { get; set; }
        [Column("S017_Qtd_Restauracoes")]
        public int S017_Qtd_Restauracoes { get; set; }
        [Column("S017_Qtd_Erros")]
        public int S017_Qtd_Erros { get; set; }
        [Column("S017_Qtd_Clientes")]
        public int S017_Qtd_Clientes { get; set; }
        [Column("S017_Proxima_Verificacao")]
        public DateTime S017_Proxima_Verificacao { get; set; }
        public virtual  ICollection<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }
    }
}
