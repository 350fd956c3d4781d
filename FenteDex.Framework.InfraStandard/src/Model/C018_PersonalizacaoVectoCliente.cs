/*
 * Entity for a C018_PersonalizacaoVectoCliente row: a required description of up to 18 characters,
 * five integer settings and the Clientes that refer to it.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C018_PersonalizacaoVectoCliente
    {
        public C018_PersonalizacaoVectoCliente()
        {
            this.Clientes = new HashSet<Clientes>();
        }

        public int C018_ID { get; set; }

        [Required]
        [StringLength(18)]
        public string C018_Descricao { get; set; }

        /// <summary>
        /// These five ints carry no range attribute, so this class accepts any value, including 0
        /// and negatives.
        /// </summary>
        public int C018_TodoDia { get; set; }

        public int C018_AteDia1 { get; set; }

        public int C018_AteDia2 { get; set; }

        public int C018_VectoDia1 { get; set; }

        public int C018_VectoDia2 { get; set; }

        public virtual ICollection<Clientes> Clientes { get; set; }
    }
}
