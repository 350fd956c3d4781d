/*
 * Plain data record that pairs a unit code, measurement type and cargo quantity with a name and a
 * value.
 */
namespace FenteDex.Framework.DFe.Modelo
{
    public class QuantidadeValorViewModel
    {
        public int CodigoDaUnidade { get; set; }
        public string TipoMedicao { get; set; }
        public double QtdeCarga { get; set; }
        public string Nome { get; set; }
        public double Valor { get; set; }
    }
}
