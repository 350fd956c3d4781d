/*
 * Declares the Win32 bindings the backup service uses to map and drop network shares (mpr.dll), to
 * read the connected state (wininet.dll), to enable a token privilege and end the session
 * (advapi32, user32), and to sleep or hibernate the machine (Powrprof). It also defines
 * CloudsServers, a plain pair of name and URL. The structs exist only to match native layouts, so
 * their field order and sizes must stay as they are.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.Backup.Communication.Auxiliary
{
    public struct CloudsServers
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}

namespace FenteDex.Services.Backup.Communication
{
    static class WindowsApi
    {
        /// <summary>
        /// ANSI layout passed to the "A" entry points; each string is marshalled as LPStr, so the
        /// fields must keep the order of the native network resource struct.
        /// </summary>
        internal struct NETRESOURCEA
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            [MarshalAs(UnmanagedType.LPStr)] public string lpLocalName;
            [MarshalAs(UnmanagedType.LPStr)] public string lpRemoteName;
            [MarshalAs(UnmanagedType.LPStr)] public string lpComment;
            [MarshalAs(UnmanagedType.LPStr)] public string lpProvider;
            public override string ToString()
            {
                return "LocalName: " + this.lpLocalName + " RemoteName: " + this.lpRemoteName + " Comment: " + this.lpComment + " lpProvider: " + this.lpProvider;
            }
        }

        /// <summary>
        /// The array marshals as a pointer to its first element; the call returns zero on success,
        /// otherwise a Win32 error code.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2A")]
        internal static extern int WNetAddConnection2A([MarshalAs(UnmanagedType.LPArray)] WindowsApi.NETRESOURCEA[] lpNetResource, [MarshalAs(UnmanagedType.LPStr)] string lpPassword, [MarshalAs(UnmanagedType.LPStr)] string UserName, int dwFlags);

        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2A")]
        internal static extern int WNetCancelConnection2A([MarshalAs(UnmanagedType.LPStr)] string lpName, int dwFlags, bool fForce);

        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        internal static extern bool InternetGetConnectedState(out int description, int reservedValue);

        /// <summary>
        /// Pack = 1 places the fields at byte offsets 0, 4 and 12, 16 bytes in all, which is the
        /// shape of a privilege list holding exactly one entry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GetCurrentProcess();
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);
        /// <summary>
        /// A shutdown or restart through this call needs the shutdown privilege enabled in the
        /// process token first, which the three token functions above allow.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool ExitWindowsEx(int flg, int rea);

        [DllImport("Powrprof.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        internal static extern bool SetSuspendState(bool hiberate, bool forceCritical, bool disableWakeEvent);
    }
}
