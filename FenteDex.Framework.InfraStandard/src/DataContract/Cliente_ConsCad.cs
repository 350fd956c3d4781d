/*
 * Serializable taxpayer-registration lookup that carries both what was asked and what came back in
 * one class. The request side is document kind, search origin, service, CPF/CNPJ, state
 * registration and its UF. The answer side is names, address, CNAE, registration dates, status and
 * the municipality IBGE code, with Erro for failures.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	[DataContract]
	public class Cliente_ConsCad
	{
		[DataMember]
		public DocumentoEnum Documento { get; set; }

		[DataMember]
		public OrigemBuscaEnum OrigemBusca { get; set; }

		[DataMember]
		public string Servico { get; set; }

		[DataMember]
		public string CPFCNPJ { get; set; }

		[DataMember]
		public string IE { get; set; }

		/// <summary>
		/// UF tied to the IE, kept apart from the address UF further down.
		/// </summary>
		[DataMember]
		public string UF_IE { get; set; }

		[DataMember]
		public string NomeRazaoSocial { get; set; }

		[DataMember]
		public string Fantasia { get; set; }
		
		[DataMember]
		public string Logradouro { get; set; }

		[DataMember]
		public string Numero { get; set; }

		[DataMember]
		public string Complemento { get; set; }

		[DataMember]
		public string Bairro { get; set; }

		[DataMember]
		public string Cidade { get; set; }

		[DataMember]
		public string UF { get; set; }

		[DataMember]
		public string CEP { get; set; }
		
		[DataMember]
		public string CNAEFiscal { get; set; }

		/// <summary>
		/// Dates stay plain strings, so no date parsing or format check happens when the object is
		/// deserialized.
		/// </summary>
		[DataMember]
		public string DtCadastramento { get; set; }
		
		[DataMember]
		public string SituacaoCadastral { get; set; }

		[DataMember]
		public string DtSituacaoCadastral { get; set; }
		
		#region Campos Cidade

		[DataMember]
		public string MunicipioIBGE { get; set; }

		#endregion
		[DataMember]
		public string Erro { get; set; }
	}
}
