namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Class to get current concentrator information
	/// </summary>
	public class Concentrator
	{
		/// <summary>
		/// Get or Set ClientCnpj
		/// </summary>
		public string ClientCnpj { get; set; }

		/// <summary>
		/// Get or Set AutomationType
		/// </summary>
		public int AutomationType { get; set; }

		/// <summary>
		/// Get or Set AutomationModel
		/// </summary>
		public int AutomationModel { get; set; }

		/// <summary>
		/// Get or Set AutomationCommunicationType
		/// </summary>
		public int AutomationCommunicationType { get; set; }

		/// <summary>
		/// Get or Set IsDesativado
		/// </summary>
		public bool IsDesativado { get; set; }

		/// <summary>
		/// Get or Set AutomationFirmwareVersion
		/// </summary>
		public string AutomationFirmwareVersion { get; set; }
	}
}
