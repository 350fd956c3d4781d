/*
 * Holds a party's required name and CpfCnpj text, an optional IE and UF, and the
 * T015_NFSaida_NFReferenciada rows linked to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T048_CT_DocumentosAnterior   //Se for geracao do MDFe, nao trabalhar com CTe
    {
        /// <summary>
        /// The empty HashSet keeps the collection non-null on a newly built object, so adding to it
        /// needs no allocation first.
        /// </summary>
        public T048_CT_DocumentosAnterior()
        {
            this.T015_NFSaida_NFReferenciada = new HashSet<T015_NFSaida_NFReferenciada>();
        }

        public int T048_ID { get; set; }
        [Required]
        [StringLength(60)]
        public string T048_NomeRazaoSocial { get; set; }
        [Required]
        [StringLength(18)]
        public string T048_CpfCnpj { get; set; }
        [StringLength(18)]
        public string T048_IE { get; set; }
        [StringLength(2)]
        public string T048_UF { get; set; }

        // navigation properties
        public virtual ICollection<T015_NFSaida_NFReferenciada> T015_NFSaida_NFReferenciada { get; set; }
    }
}
