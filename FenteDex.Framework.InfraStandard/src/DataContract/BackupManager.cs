using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Data transfer object for the BackupManager service.
	/// </summary>
	[DataContract]
	public class BackupManager
	{
		/// <summary>
		/// Backup service endpoint.
		/// </summary>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Portal service endpoint.
		/// </summary>
		[DataMember]
		public string UrlApiPortal { get; set; }

		/// <summary>
		/// Backup schedule.
		/// </summary>
		[DataMember]
		public string Horario { get; set; }
	}
}
