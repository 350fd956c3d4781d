/*
 * Entity for table S014_Timeline_Grupo: a named group with a store-generated id that owns a
 * collection of S015_Timeline entries.
 */
namespace FenteDex.UpdateService.Model
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    [Table("S014_Timeline_Grupo")]
    public class S014_Timeline_Grupo
    {
        /// <summary>
        /// The collection starts empty, so entries can be added to a new group before saving.
        /// </summary>
        public S014_Timeline_Grupo()
        {
            this.S015_Timeline = new HashSet<S015_Timeline>();
        }

        [Key]
        [Column("S014_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int S014Id { get; set; }

        [Required]
        [Column("S014_Nome")]
        [MaxLength(100)]
        public string S014Nome { get; set; }

        public virtual ICollection<S015_Timeline> S015_Timeline { get; set; }
    }
}
