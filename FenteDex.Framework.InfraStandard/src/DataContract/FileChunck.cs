using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Data transfer object for the file chunck
	/// </summary>
	[DataContract]
	public class FileChunck
	{
		/// <summary>
		/// File Name 
		/// </summary>
		[DataMember]
		public string Name { get; set; }
		/// <summary>
		/// String Client Id (CNPJ / IdLoja)
		/// </summary>
		[DataMember]
		public string ClientId { get; set; }
		/// <summary>
		/// Chunck position 
		/// </summary>
		[DataMember]
		public long Position { get; set; }
		/// <summary>
		/// Chunck file data 
		/// </summary>
		[DataMember]
		public string Data { get; set; }
		/// <summary>
		/// Chunck last
		/// </summary>
		[DataMember]
		public bool LastChunck { get; set; }
		/// <summary>
		/// IP do Banco de Dados 
		/// </summary>
		[DataMember]
		public string IpDatabase { get; set; }
	}
}
