/*
 * Maps a row of S022_RelatorioGalonamento for one C003_Entity, holding a date, a S022_Combustivel
 * string, a quantity, an automation flag and a period of up to seven characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    public class S022_RelatorioGalonamento
    {
        [Key()]
        public int S022_ID { get; set; }
        /// <summary>
        /// Marks C003_ID as the foreign key behind the C003Entity navigation.
        /// </summary>
        [ForeignKey("C003Entity")]
        public int C003_ID { get; set; }
        public DateTime S022_DataRecebimento { get; set; }

        [StringLength(100)]
        [Column(TypeName = "varchar")]
        public string S022_Combustivel { get; set; }

        [Required]
        public float S022_Qtde{ get; set; }
        public bool S022_IsAutomacao { get; set; }
        [StringLength(7)]
        [Column(TypeName = "varchar")]
        public string S022_Periodo { get; set; }

        public virtual C003_Entity C003Entity { get; set; }
    }
}
