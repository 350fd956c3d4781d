/*
 * Holds four optional double values for each Produto name of up to 60 characters, with no key
 * attribute, navigation properties or constructor logic.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class Descontos_Automaticos_em_Combustiveis_no_PDV
    {
        [StringLength(60)]
        public string Produto { get; set; }
        public Nullable<double> Valor_A_Prazo { get; set; }
        public Nullable<double> Valor_A_Vista { get; set; }
        public Nullable<double> Valor_Cupom_Complementar { get; set; }
        public Nullable<double> Valor_Vale_Frete { get; set; }
    }
}
