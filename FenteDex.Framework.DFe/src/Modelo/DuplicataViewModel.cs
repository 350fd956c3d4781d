/*
 * Holds a number with a nullable due date and amount; null marks a missing value.
 */
using System;

namespace FenteDex.Framework.DFe.Modelo
{
	public class DuplicataViewModel
	{
		public string Numero { get; set; }

		public DateTime? Vecimento { get; set; }

		public double? Valor { get; set; }
	}
}
