/*
 * Release row: a version string and a build number for a product, with a delivery date and the
 * attachments that ship with it.
 */
namespace FenteDex.Update.Client.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("S001_Releases")]
    public class S001_Release
    {
        public S001_Release() {
            // Starting with an empty set lets callers add attachments to a new release before it
            // has ever been loaded.
            S002_Releases_Attachments = new HashSet<S002_ReleasesAttachment>();
        }
    
        [Key]
        public System.Guid S001_Id { get; set; }
    
        [Required]
        public System.Guid S001_ProductId { get; set; }
    
        public int C006_Id { get; set; }
    
        /// <summary>
        /// Limited to 15 characters and stored as non-Unicode by the context mapping.
        /// </summary>
        [Required]
        [StringLength(15)]
        public string S001_Version { get; set; }
    
        [Required]
        public int S001_Build { get; set; }
    
        public System.DateTime S001_DeliveryDate { get; set; }
    
        public virtual ICollection<S002_ReleasesAttachment> S002_Releases_Attachments { get; set; }
    }
}
