using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Kind of document a Cliente_ConsCad lookup was made with (contract name "Documento").
	/// </summary>
	[DataContract(Name = "Documento")]
	public enum DocumentoEnum
	{
		[EnumMember] Cpf = 0,
		[EnumMember] Cnpj = 1,
		[EnumMember] Ie = 2
	}

	/// <summary>
	/// Source that answered a Cliente_ConsCad lookup (contract name "OrigemBusca").
	/// </summary>
	[DataContract(Name = "OrigemBusca")]
	public enum OrigemBuscaEnum
	{
		[EnumMember] BancoDados = 0,
		[EnumMember] Sefaz = 1,
		[EnumMember] ApiTerceiro = 2
	}
}
