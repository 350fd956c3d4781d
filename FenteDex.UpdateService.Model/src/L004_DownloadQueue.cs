/*
 * Entity Framework entity for a download queue entry keyed by C003Id, holding a host address, a
 * timestamp, an S004Id Guid and a long position.
 */
namespace FenteDex.UpdateService.Model
{
    using System;    
    using System.ComponentModel.DataAnnotations;           
    using System.ComponentModel.DataAnnotations.Schema;

    public class L004_DownloadQueue
    {        
        /// <summary>
        /// DatabaseGeneratedOption.None makes the caller supply the key, so at most one queue row
        /// exists per C003Id.
        /// </summary>
        [Key]
        [Column("C003_Id")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003Id { get; set; }

        [Column("L004_HostAddress")]
        [Required]
        [StringLength(100)]
        public string L004HostAddress { get; set; }

        [Column("L004_Datetime")]
        [Required]
        public DateTime L004Datetime { get; set; }

        
        [Column("S004_Id")]        
        public Guid S004Id { get; set; }

        [Column("S010_Posicao")]
        public long S010Position { get; set; }
    }
}
