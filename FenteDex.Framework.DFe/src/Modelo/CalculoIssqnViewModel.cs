/*
 * Holds ISS tax figures for display: the amounts and the rate are nullable, so a missing value
 * stays null, and a Mostrar flag starts false.
 */
namespace FenteDex.Framework.DFe.Modelo
{
    public class CalculoIssqnViewModel
	{
		public string InscricaoMunicipal { get; set; }

		public double? ValorTotalServicos { get; set; }

		public double? BaseIssqn { get; set; }

		public double? ValorIssqn { get; set; }

		public double? Aliquota { get; set; }

        public bool Mostrar { get; set; }

        public CalculoIssqnViewModel()
        {
            Mostrar = false;
        }
    }
}
