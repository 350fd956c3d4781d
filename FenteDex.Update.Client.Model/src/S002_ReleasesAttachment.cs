/*
 * One file of a release, keyed by the release id together with an attachment number. It can hold
 * the file bytes inline, and it also owns chunk rows. Flags record whether the file is zipped or
 * executable, and an optional command line goes with it.
 */
namespace FenteDex.Update.Client.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("S002_Releases_Attachments")]
    public class S002_ReleasesAttachment
    {
        public S002_ReleasesAttachment()
        {
            // Starting with an empty set lets chunks be added to an attachment that has not yet
            // been saved.
            this.S003_ReleaseChuncks = new HashSet<S003_ReleaseChuncks>();
        }

        /// <summary>
        /// This key part also matches the release key name, and so it links each attachment to its
        /// owning release.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public System.Guid S001_Id { get; set; }

        [Key]
        [Column(Order = 1)]
        public int S002_Id { get; set; }

        [Required]
        public bool S002_Ziped { get; set; }

        [Required]
        public bool S002_IsExecutable { get; set; }

        [Required]
        [StringLength(100)]
        public string S002_Name { get; set; }

        public byte[] S002_Attachment { get; set; }

        /// <summary>
        /// Holds the file's MD5 value as text of up to 80 characters, stored as non-Unicode.
        /// </summary>
        [Required]
        [StringLength(80)]
        public string S002_AttachmentMD5 { get; set; }

        public string S002_CommandLine { get; set; }

        /// <summary>
        /// Size of the file in bytes. It is non-nullable, so it defaults to 0 when not set.
        /// </summary>
        public long S002_Size { get; set; }
    
        public virtual S001_Release S001_Release { get; set; }
        public virtual ICollection<S003_ReleaseChuncks> S003_ReleaseChuncks { get; set; }
    }
}
