/*
 * Entity for a C023_TipoDoc_CtasPagar row with an optional description and abbreviation, a system
 * flag, and the Contas_a_Pagar rows that refer to it.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C023_TipoDoc_CtasPagar
    {
        /// <summary>
        /// Starts Contas_a_Pagar empty so rows can be added to a new instance at once.
        /// </summary>
        public C023_TipoDoc_CtasPagar()
        {
            this.Contas_a_Pagar = new HashSet<Contas_a_Pagar>();
        }

        public int C023_ID { get; set; }

        [StringLength(100)]
        public string C023_Descricao { get; set; }

        public bool C023_IsSistema { get; set; }

        [StringLength(10)]
        public string C023_Abreviacao { get; set; }

        public virtual ICollection<Contas_a_Pagar> Contas_a_Pagar { get; set; }
    }
}
