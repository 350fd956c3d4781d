/*
 * Entity for a C009_TabelasEFD_PISCOFINS row: a 3-character code, an optional C009_CodigoPai of
 * the same length, a 2-character CST, a description and a group flag.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C009_TabelasEFD_PISCOFINS
    {
        /// <summary>
        /// Produtos appears twice because products relate to this table through two distinct links,
        /// kept apart by the _PIS and _COFINS names; both sets start empty.
        /// </summary>
        public C009_TabelasEFD_PISCOFINS()
        {
            this.Produtos_PIS = new HashSet<Produtos>();
            this.Produtos_COFINS = new HashSet<Produtos>();
        }

        public int C009_ID { get; set; }

        [Required]
        [StringLength(3)]
        public string C009_Codigo { get; set; }

        [StringLength(3)]
        public string C009_CodigoPai { get; set; }

        [Required]
        [StringLength(2)]
        public string C009_CST { get; set; }

        [Required]
        [StringLength(500)]
        public string C009_Descricao { get; set; }

        public bool C009_IsGrupo { get; set; }

        public virtual ICollection<Produtos> Produtos_PIS { get; set; }

        public virtual ICollection<Produtos> Produtos_COFINS { get; set; }
    }
}
