/*
 * Link entity in table R004_EntidadesDeRelacionamentos_SoftwaresComercializados pairing a C003
 * entity with a C006 id, with an optional build string of up to 100 characters.
 */
namespace FenteDex.UpdateService.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R004_EntidadesDeRelacionamentos_SoftwaresComercializados")]
    public class R004_C003XC006
    {
        /// <summary>
        /// The caller supplies both key parts, and together they form the key, so a C003_ID/C006_ID
        /// pair is stored once.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 0)]
        public int C003_ID { get; set; }
        
        [Key]
        [Column(Order = 1)]        
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C006_ID { get; set; }

        [StringLength(100)]
        public string R004_Build { get; set; }

        /// <summary>
        /// ForeignKey names C003_ID as the key property behind this navigation.
        /// </summary>
        [ForeignKey("C003_ID")]
        public virtual C003_Entity C003_Entity { get; set; }
    }
}
