/*
 * Serializable address lookup result. Every field is a string, so numbers, postal code and IBGE
 * code keep leading zeros.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	[DataContract]
	public class Cep_Cons
	{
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
		public string Localidade { get; set; }

		[DataMember]
		public string UF { get; set; }

		[DataMember]
		public string CEP { get; set; }

		[DataMember]
		public string IBGE { get; set; }

		/// <summary>
		/// Lets the same object carry a failure text instead of, or beside, the address.
		/// </summary>
		[DataMember]
		public string Erro { get; set; }

	}
}
