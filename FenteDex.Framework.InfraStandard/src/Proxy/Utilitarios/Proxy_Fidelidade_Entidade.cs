namespace FenteDex.Framework.InfraStandard.Proxy.Utilitarios
{
	/// <summary>
	/// Customer or company of a loyalty transaction; Documento is the CPF/CNPJ digits only.
	/// </summary>
	public class Proxy_Fidelidade_Entidade
	{
		public string Documento { get; set; }
		public string Nome { get; set; }
		public string Cidade { get; set; }
		public string UF { get; set; }
	}
}
