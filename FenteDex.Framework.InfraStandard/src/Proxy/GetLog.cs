/*
 * Log entries shaped for serialization, with Proxy_ListaLog wrapping a list of Proxy_Log. Every
 * member uses EmitDefaultValue = false, so null, Guid.Empty, DateTime.MinValue and zero enum
 * values are left out of the output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.InfraStandard.Proxy
{
	[DataContract]
	public class Proxy_ListaLog
	{
		[DataMember(EmitDefaultValue = false)]
		public List<Proxy_Log> lista { get; set; }
	}

	[DataContract]
	public class Proxy_Log
	{
		[DataMember(EmitDefaultValue = false)]
		public Guid Id { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public DateTime dtEvento { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public DateTime hrEvento { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public enum_Notification eNotification { get; set; }
		/// <summary>
		/// Get-only and recomputed on each read: the enum description with ".." in front. It
		/// follows eNotification and cannot be set directly.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string NotificationImage { get => ".." + eNotification.GetEnumDescription(); }
		[DataMember(EmitDefaultValue = false)]
		public enum_ServiceOrApp eServiceOrApp { get; set; }
		/// <summary>
		/// Get-only text that mirrors eServiceOrApp's description.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string ServiceOrApp { get => eServiceOrApp.GetEnumDescription(); }
		[DataMember(EmitDefaultValue = false)]
		public string sThread { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public string sEvento { get; set; }
	}
}
