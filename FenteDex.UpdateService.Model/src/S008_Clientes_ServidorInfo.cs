/*
 * Entity keyed by C003_Id that holds one server snapshot per C003 entity: version and build,
 * server version, name and IP, database name and size, and the date of the information.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class S008_Clientes_ServidorInfo
    {
        /// <summary>
        /// The key is caller-supplied, so there is one row per C003_Id. S008_Id is a separate Guid
        /// that is not the key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_Id { get; set; }

        public Guid S008_Id { get; set; }
        
        [Required]
        [StringLength(10)]
        public string S008_Versao { get; set; }
        
        public int S008_Build { get; set; }

        [Required]
        [StringLength(300)]
        public string S008_ServerVersion { get; set; }

        [Required]
        [StringLength(100)]
        public string S008_ServerName { get; set; }

        /// <summary>
        /// Fifteen characters fit a dotted IPv4 address.
        /// </summary>
        [Required]
        [StringLength(15)]
        public string S008_ServerIp { get; set; }

        [Required]
        [StringLength(128)]
        public string S008_DatabaseName { get; set; }

        public int S008_DatabaseSize { get; set; }
        
        public DateTime S008_DataInfo { get; set; }
    }
}
