/*
 * One item of a loyalty transaction. It carries its kind, encerrante and measurement types,
 * authentication code, nozzle and pump references (including the reimbursement ones), automation
 * record and hash, and note and movement ids. It also holds the product code, name, type, unit,
 * quantity, unit price and value, plus a list of Proxy_Fidelidade_Produtos.
 */
using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy.Utilitarios
{
	public class Proxy_Fidelidade_Itens
	{
		public enum_ProgramFidelidadeTipoItem TipoItem { get; set; }

		public enum_ProgramaFidelidade_ItensTipoEncerrante eTipoEncerrante { get; set; }

		public enum_Abastecimento_ItemTipoMedicao eTipoMedicao { get; set; }

		public string CodigoAutenticacao { get; set; }

		public string CodigoBico { get; set; }

		public bool IsTanqueUsoFrota { get; set; }

		public string RegistroAutomacao { get; set; }

		public string HashRecord { get; set; }

		public int NumeroBico { get; set; }

		public string CodigoBombaRessarcimento { get; set; }

		public string CodigoBicoRessarcimento { get; set; }

		public string IdNota { get; set; }

		public string IdMovto { get; set; }

		public string Codigo { get; set; }

		public string Nome { get; set; }

		public string Tipo { get; set; }

		public string UnidadeMedida { get; set; }

		public float Qtde { get; set; }

		public float ValorUnitario { get; set; }

		public float Valor { get; set; }


		/// <summary>
		/// No initializer, so Produtos stays null until assigned.
		/// </summary>
		public List<Proxy_Fidelidade_Produtos> Produtos { get; set; }
	}
}
