/*
 * Holds CC_ fields and Chc_ fields side by side, with one DataVecto and one Valor. All are strings
 * except the int CC_QtdeParc, the DateTime DataVecto and the decimal Valor.
 */
using System;

namespace FenteDex.SynchService.ViewModel
{
    public class objR07
    {
        public string CC_Rede { get; set; }
        public string CC_ID { get; set; }
        public int CC_QtdeParc { get; set; }
        public string Chc_CMC7 { get; set; }
        public string Chc_Emitente { get; set; }
        public string Chc_Banco { get; set; }
        public string Chc_Agencia { get; set; }
        public string Chc_Conta { get; set; }
        public string Chc_Numero { get; set; }
        public string Chc_CPFCNPJ { get; set; }
        public DateTime DataVecto { get; set; }
        public decimal Valor { get; set; }
    }
}
