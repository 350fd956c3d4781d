/*
 * Entity for table S005_Releases_Anexos: one attachment of an S004 release. It holds a type, name,
 * size and hash, optional inline bytes in S005_Data and a parameters string. It also holds a
 * collection of S010 rows, each a byte array at a position.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;    

    [Table("S005_Releases_Anexos")]
    public class S005_ReleasesAttachs
    {        
        /// <summary>
        /// The chunk collection starts empty, so chunks can be added to a new attachment before
        /// saving.
        /// </summary>
        public S005_ReleasesAttachs()
        {
            this.S010_ReleasesChuncks = new HashSet<S010_ReleasesChuncks>();
        }
        
        [Key]
        public int S005_Id { get; set; }

        public Guid S004_Id { get; set; }

        [Required]
        [StringLength(3)]
        [Column("S005_Tipo")]
        public string S005_Type { get; set; }

        [Required]
        [StringLength(100)]
        [Column("S005_Nome")]
        public string S005_Name { get; set; }

        [Required]        
        [Column("S005_Tamanho")]
        public long S005_Size { get; set; }

        [Required]
        [Column("S005_Hash")]
        [StringLength(80)]
        public string S005_Hash { get; set; }        

        /// <summary>
        /// A nullable byte array with no length attribute, so an attachment row may hold no bytes
        /// here.
        /// </summary>
        [Column("S005_Anexo")]        
        public byte[] S005_Data { get; set; }

        [Column("S005_Parametros")]
        public string S005_Parameters { get; set; }
        
        public virtual S004_Releases S004_Releases { get; set; }
        public virtual ICollection<S010_ReleasesChuncks> S010_ReleasesChuncks { get; set; }
    }
}
