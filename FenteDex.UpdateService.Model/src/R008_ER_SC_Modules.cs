/*
 * Entity Framework entity recording, for each C003 entity, C006 id, module and machine, the
 * module's version, product text, disabled flag and last communication time.
 */
namespace FenteDex.UpdateService.Model
{
    using System;    
    using System.ComponentModel.DataAnnotations;           
    using System.ComponentModel.DataAnnotations.Schema;

    public class R008_ER_SC_Modules
    {
        /// <summary>
        /// The composite key spans C003_ID, C006_ID, R008_Module and R008_MachineName in Column
        /// Order 0 to 3. R008_Version is not in the key, so a row holds a single version per module
        /// per machine.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public int C003_ID { get; set; }

        [Key]
        [Column(Order = 1)]
        public int C006_ID { get; set; }

        [Key]
        [Column("R008_Descricao", Order = 2)]
        [StringLength(250)]
        public string R008_Module { get; set; }
              
        [Column("R008_Versao")]
        [Required]
        [StringLength(250)]
        public string R008_Version { get; set; }
        
        [Key]
        [Column("R008_Estacao", Order = 3)]
        [Required]
        [StringLength(250)]
        public string R008_MachineName { get; set; }

        [Column("R008_Produto")]
        [StringLength(500)]
        public string R008_Product { get; set; }

        [Column("R008_IsDesativado")]
        [Required]
        public bool R008_IsDisabled { get; set; }

        /// <summary>
        /// Null when no communication time is stored.
        /// </summary>
        [Column("R008_UltimaComunicacao")]
        public DateTime? R008_LastCommunication { get; set; }

        public virtual C003_Entity C003Entity { get; set; }
    }
}
