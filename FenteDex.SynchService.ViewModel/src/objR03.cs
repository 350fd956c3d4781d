/*
 * Holds a CFOP string with Desconto, Acrescimo and Valor_Venda as doubles, not decimals.
 */
namespace FenteDex.SynchService.ViewModel
{
    public class objR03
    {
        public string CFOP { get; set; }
        public double Desconto { get; set; }
        public double Acrescimo { get; set; }
        public double Valor_Venda { get; set; }
    }
}
