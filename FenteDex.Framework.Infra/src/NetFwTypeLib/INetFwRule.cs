/*
 * Declares the part of the Windows Firewall COM rule interface, with its enum values, that managed
 * code uses to build a rule: name, description, protocol, local ports, direction, interface types,
 * enabled flag and allow or block action. Calls are bound by vtable position, so the declaration
 * order and the gap methods decide which native slot each member reaches.
 */
using System;
using System.Security;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
	/// <summary>
	/// Enum NET_FW_RULE_DIRECTION_
	/// </summary>
	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_RULE_DIRECTION_")]
	public enum NET_FW_RULE_DIRECTION_
	{
		/// <summary>
		/// Starts at 1, so outbound is 2 and the MAX marker is 3.
		/// </summary>
		NET_FW_RULE_DIR_IN = 1,
		NET_FW_RULE_DIR_OUT,
		NET_FW_RULE_DIR_MAX
	}

	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_ACTION_")]
	public enum NET_FW_ACTION_
	{
		/// <summary>
		/// Block takes the default 0 and allow is 1.
		/// </summary>
		NET_FW_ACTION_BLOCK,
		NET_FW_ACTION_ALLOW,
		NET_FW_ACTION_MAX
	}

	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_PROTOCOL_")]
	public enum NET_FW_IP_PROTOCOL_
	{
		/// <summary>
		/// 6 is the IP protocol number for TCP, which Protocol carries as a plain int.
		/// </summary>
		NET_FW_IP_PROTOCOL_TCP = 6
	}

	[ComImport]
	[Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
	[TypeIdentifier]
	
	public interface INetFwRule
	{
		[DispId(1)]
		string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(2)]
		string Description { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; [DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		/// <summary>
		/// Reserves the four slots of the get/set pairs for ids 3 and 4, so Protocol lands at its
		/// native offset.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		void _VtblGap1_4();

		[DispId(5)]
		int Protocol { [DispId(5)] get; [DispId(5)] [param: In] set; }

		[DispId(6)]
		string LocalPorts { [return: MarshalAs(UnmanagedType.BStr)] [DispId(6)] get; [DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		void _VtblGap4_8();

		/// <summary>
		/// Dispatch id 11 follows the gap, so ids 7 to 10 belong to the skipped members.
		/// </summary>
		[DispId(11)]
		NET_FW_RULE_DIRECTION_ Direction { [DispId(11)] get; [DispId(11)] [param: In] set; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		void _VtblGap2_2();

		[DispId(13)]
		string InterfaceTypes { [return: MarshalAs(UnmanagedType.BStr)] [DispId(13)] get; [DispId(13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(14)]
		bool Enabled { [DispId(14)] get; [DispId(14)] [param: In] set; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		void _VtblGap3_6();

		[DispId(18)]
		NET_FW_ACTION_ Action { [DispId(18)] get; [DispId(18)] [param: In] set; }
	}
}
