using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Cloud server endpoint and schedule, the same shape as BackupManager without the portal
	/// address.
	/// </summary>
	[DataContract]
	public class ServerCloud
	{
		/// <summary>
		/// Backup service endpoint.
		/// </summary>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Backup schedule.
		/// </summary>
		[DataMember]
		public string Horario { get; set; }
	}
}
