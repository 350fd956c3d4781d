/*
 * Amounts for one product inside a loyalty item, with quantity, original price, gross, AD, net and
 * discount as float. It also records the registration time, unit, product code and an integer
 * status.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Proxy.Utilitarios
{
	public class Proxy_Fidelidade_Produtos
	{
		public float Quantidade { get; set; }
		public float PrecoOriginal { get; set; }
		public float ValorBruto { get; set; }
		public float ValorAD { get; set; }
		public float ValorLiquido { get; set; }
		public float Desconto { get; set; }
		public DateTime DataRegistro { get; set; }
		public string UoM { get; set; }
		public string CodgProduto { get; set; }
		public int StatusProduto { get; set; }
	}
}
