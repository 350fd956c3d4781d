/*
 * Passagem row with a required description, city and two-letter UF, optionally linked to a
 * T023_CTe or a T024_MDFe through nullable keys, and holding a collection of
 * T015_NFSaida_NFReferenciada.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T044_CT_Passagem
    {
        /// <summary>
        /// Starts the collection as an empty HashSet, so callers can add to a new object without a
        /// null check.
        /// </summary>
        public T044_CT_Passagem()
        {
            this.T015_NFSaida_NFReferenciada = new HashSet<T015_NFSaida_NFReferenciada>();
        }

        public int T044_ID { get; set; }
        public Nullable<int> T023_ID { get; set; }
        [Required]
        [StringLength(15)]
        public string T044_Descricao { get; set; }
        [Required]
        [StringLength(60)]
        public string T044_Cidade { get; set; }
        [Required]
        [StringLength(2)]
        public string T044_UF { get; set; }
        public int T044_TipoDePassagem { get; set; }
        public Nullable<int> T024_ID { get; set; }

        // navigation properties
        public virtual T023_CTe T023_CTe { get; set; }
        public virtual T024_MDFe T024_MDFe { get; set; }
        public virtual ICollection<T015_NFSaida_NFReferenciada> T015_NFSaida_NFReferenciada { get; set; }
    }
}
