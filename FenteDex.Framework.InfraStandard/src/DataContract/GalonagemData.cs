namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Interface de Encapsulamento para Consumo de Dados
	/// </summary>
	public class GalonagemData
	{
		/// <summary>
		/// Gets or sets a value indicating whether Propriedade IsAutomacao
		/// </summary>
		public bool IsAutomacao { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether Propriedade Periodo
		/// </summary>
		public string Periodo { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether Propriedade Cnpj
		/// </summary>
		public string Cnpj { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether Combustivel Descrição
		/// </summary>
		public string Combustivel { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether IDANP Id ANP
		/// </summary>
		public string IDANP { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether Qtde Quantidade
		/// </summary>
		public double Qtde { get; set; }
	}
}
