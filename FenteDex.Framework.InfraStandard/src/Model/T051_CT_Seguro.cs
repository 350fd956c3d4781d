/*
 * Row for one T024_MDFe, bound by its non-nullable T024_ID, with a required responsible party and
 * CpfCnpj, optional seguradora fields and a T051_NumeroAverbacoes string with no length limit.
 */
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T051_CT_Seguro    //Se for geracao do MDFe, nao trabalhar com CTe
    {
        public int T051_ID { get; set; }
        public int T024_ID { get; set; }
        [Required]
        [StringLength(100)]
        public string T051_ResponsavelSeguro { get; set; }
        [Required]
        [StringLength(18)]
        public string T051_CpfCnpj { get; set; }
        [StringLength(30)]
        public string T051_NomeSeguradora { get; set; }
        [StringLength(18)]
        public string T051_CnpjSeguradora { get; set; }
        [StringLength(20)]
        public string T051_NumeroApolice { get; set; }
        public string T051_NumeroAverbacoes { get; set; }

        // navigation properties
        public virtual T024_MDFe T024_MDFe { get; set; }
    }
}
