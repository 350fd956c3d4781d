/*
 * Serializable report of one client installation. It holds client id, CRT, build, convenience flag
 * and product id, plus a Proxy_ModuleInfo list with each module's name, version, product guid,
 * machine, products, disabled flag and settings file as Base64.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Proxy
{
	[DataContract]
	public class Proxy_SystemInfo
	{
		/// <summary>
		/// Modules starts empty, so code building a report can add modules without a null check.
		/// </summary>
		public Proxy_SystemInfo()
		{
			Modules = new List<Proxy_ModuleInfo>();
		}

		[DataMember]
		public string Clientid { get; set; }
		[DataMember]
		public int ClientCrt { get; set; }
		[DataMember]
		public int Build { get; set; }
		[DataMember]
		public bool IsConveniencia { get; set; }
		[DataMember]
		public string ProductId { get; set; }
		[DataMember]
		public IList<Proxy_ModuleInfo> Modules { get; set; }
	}

	[DataContract]
	public class Proxy_ModuleInfo
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Version { get; set; }
		[DataMember]
		public string GuidProduct { get; set; }
		[DataMember]
		public string MachineName { get; set; }
		[DataMember]
		public string Products { get; set; }
		[DataMember]
		public bool IsDisabled { get; set; }
		[DataMember]
		public string FileSettingBase64 { get; set; }
	}
}
