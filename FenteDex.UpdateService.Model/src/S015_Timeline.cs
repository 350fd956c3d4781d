/*
 * Entity for table S015_Timeline: an entry with content text, start and optional end dates, and
 * class and type strings. It belongs to an S014 group through its navigation and links to C003
 * entities through R012_S015xC003 rows. It also has its own C003ClienteID column apart from those
 * link rows.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    [Table("S015_Timeline")]
    public class S015_Timeline
    {
        /// <summary>
        /// The link collection starts empty, so a new entry can be linked to entities before
        /// saving.
        /// </summary>
        public S015_Timeline()
        {
            this.R012_S015xC003 = new HashSet<R012_S015xC003>();
        }

        [Key]
        [Column("S015_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int S015Id { get; set; }

        [Column("S014_Grupo_ID")]
        public int S014GrupoID { get; set; }

        [Column("C003_Cliente_ID")]
        public int C003ClienteID { get; set; }

        [Required]
        [Column("S015_Conteudo")]
        public string S015Conteudo { get; set; }

        [Column("S015_Data_Inicio")]
        public DateTime S015DataInicio { get; set; }

        /// <summary>
        /// Null means the entry has no end date.
        /// </summary>
        [Column("S015_Data_Final")]
        public DateTime? S015DataFinal { get; set; }

        [Required]
        [Column("S015_Classe")]
        [MaxLength(60)]
        public string S015Classe { get; set; }

        [Required]
        [Column("S015_Tipo")]
        [MaxLength(60)]
        public string S015Tipo { get; set; }

        public virtual S014_Timeline_Grupo S014_Timeline_Grupo { get; set; }
        public virtual ICollection<R012_S015xC003> R012_S015xC003 { get; set; }
    }
}
