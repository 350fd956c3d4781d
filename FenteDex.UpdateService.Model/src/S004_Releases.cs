/*
 * Entity for a release identified by a Guid, with a C006_Id, name, version, build, release date,
 * product Guid and disabled flag. It owns collections of S005 attachment rows and S006 exception
 * rows, and each of those rows carries an S004_Id pointing back to a release.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;    

    public class S004_Releases
    {        
        /// <summary>
        /// Both collections start as empty HashSets, so attachments and exceptions can be added to
        /// a new release before it is saved without a null check.
        /// </summary>
        public S004_Releases()
        {            
            this.S005_Releases_Anexos = new HashSet<S005_ReleasesAttachs>();
            this.S006_Releases_Excecoes = new HashSet<S006_ReleasesExceptions>();
        }

        /// <summary>
        /// The Guid key has no DatabaseGenerated attribute.
        /// </summary>
        [Key]
        public Guid S004_Id { get; set; }

        public int C006_Id { get; set; }

        [Required]
        [StringLength(30)]
        [Column("S004_Nome")]
        public string S004_Name { get; set; }

        [Required]
        [StringLength(15)]
        [Column("S004_Versao")]
        public string S004_Version { get; set; }

        public int S004_Build { get; set; }

        [Column("S004_DataLiberacao")]        
        public DateTime S004_DateRelease { get; set; }

        [Required]
        [Column("S004_IdProduto")]
        public Guid S004_ProductId { get; set; }

        [Column("S004_IsDesativado")]
        public bool S004_IsDesativado { get; set; }

        public virtual ICollection<S005_ReleasesAttachs> S005_Releases_Anexos { get; set; }
        public virtual ICollection<S006_ReleasesExceptions> S006_Releases_Excecoes { get; set; }
    }
}
