/*
 * Entity for the S004_Releases table. It carries data annotations that repeat the key, required
 * flags and lengths set in S004Configuration. It also holds three child collections that the
 * configuration links back through S004_Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S004_Releases
    {
        /// <summary>
        /// Each new instance starts with three empty HashSets, so callers can add children before
        /// saving without checking for null.
        /// </summary>
        public S004_Releases()
        {
            this.L004_DownloadQueue = new HashSet<L004_DownloadQueue>();
            this.S005_Releases_Anexos = new HashSet<S005_Releases_Anexos>();
            this.S006_Releases_Excecoes = new HashSet<S006_Releases_Excecoes>();
        }

        [Key]
        public System.Guid S004_Id { get; set; }
        public int C006_Id { get; set; }
        /// <summary>
        /// EF validation on SaveChanges applies these attributes. RequiredAttribute rejects an
        /// empty string as well as null, because AllowEmptyStrings defaults to false.
        /// </summary>
        [Required]
        [StringLength(30)]
        public string S004_Nome { get; set; }
        [Required]
        [StringLength(15)]
        public string S004_Versao { get; set; }
        public int S004_Build { get; set; }
        public System.DateTime S004_DataLiberacao { get; set; }
        public System.Guid S004_IdProduto { get; set; }
        public bool S004_IsDesativado { get; set; }
    
        public virtual ICollection<L004_DownloadQueue> L004_DownloadQueue { get; set; }
        public virtual ICollection<S005_Releases_Anexos> S005_Releases_Anexos { get; set; }
        public virtual ICollection<S006_Releases_Excecoes> S006_Releases_Excecoes { get; set; }
    }
}
