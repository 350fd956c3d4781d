/*
 * Link between C003 entities and S015_Timeline entries in table R012_S015xC003. S015_Timeline
 * reaches these rows through its R012_S015xC003 collection.
 */
namespace FenteDex.UpdateService.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R012_S015xC003")]
    public class R012_S015xC003
    {
        /// <summary>
        /// The caller supplies both ids, and together they form the key, so each entity/timeline
        /// pairing is stored only once.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; }        
        [ForeignKey("C003_ID")]
        public virtual C003_Entity C003_Entity { get; set; }


        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int S015_ID { get; set; }        
        [ForeignKey("S015_ID")]
        public virtual S015_Timeline S015_Timeline { get; set; }
    }
}
