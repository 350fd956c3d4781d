/*
 * Reports details of the environment and network for the backup service: the .NET Framework
 * release from the registry, the OS caption and architecture from WMI, and whether the internet
 * can be reached. It also maps a network share to a drive letter. NetWorkMap first drops every
 * existing network drive through NetWorkUnMap, then takes the highest free letter from
 * TreatmentsFiles.GetLastAvailableDriveLetter, and logs any nonzero result from
 * WNetAddConnection2A.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Services.Backup.Communication.Auxiliary;
using Commons = FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.Backup.Communication
{
    public class TreatmentsOthers
    {
        public TreatmentsOthers()
        {
            
        }

        public string GetDotNetVersion()
        {
            string _dotNetVersion = "";

            // The key is read through the 32-bit registry view. A missing key or a missing Release
            // value produces the "not detected" text instead of a version.
            using (RegistryKey _subKeyFull = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                _dotNetVersion = ".NET Framework Version" + ((_subKeyFull != null && _subKeyFull.GetValue("Release") != null) ? (": " + GetDotNetVersion_ByRelease((int)_subKeyFull.GetValue("Release"))) : " 4.5 ou posterior não detectada");
            }

                return _dotNetVersion;
        }

        public string GetOSVersion()
        {
            string _osVersion = "";

            using (ManagementObjectSearcher _mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                ManagementObjectCollection _moc = _mos.Get();
                // If several instances are returned, the last one wins. If there are none, the
                // result stays empty.
                if (_moc != null) { foreach (ManagementObject _mo in _moc) { _osVersion = _mo["Caption"].ToString() + " - " + _mo["OSArchitecture"].ToString(); } }
            }

            // Older kernel strings in the caption are swapped for their familiar names.
            _osVersion = _osVersion.Replace("NT 5.1.2600", "XP");
            _osVersion = _osVersion.Replace("NT 5.2.3790", "Server 2003");

            return _osVersion;
        }

        public bool IsHasInternetConnection()
        {
            bool isHasInternet = false;

            try
            {
                int desc;
                // The local connection state is checked first. Only if it reports a connection is
                // a real request made through InternetProxy. Any exception along the way leaves
                // the result false.
                if (WindowsApi.InternetGetConnectedState(out desc, 0))
                {
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.Proxy = new InternetProxy();
                        using (Stream stream = webClient.OpenRead("http://google.com"))
                        {
                            isHasInternet = (stream != null);
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }

            return isHasInternet;
        }

        public void NetWorkMap(string user, string password, string address, TreatmentsFiles treatFiles)
        {
            // All network drives are removed first, so their letters become free before the
            // highest free one is chosen. If no letter is free, First() throws.
            NetWorkUnMap();

            var letterUnit = treatFiles.GetLastAvailableDriveLetter().First();
            // Empty credentials become null, so the connection uses the current user's defaults.
            if (user == string.Empty) user = null;
            if (password == string.Empty) password = null;

            var myNetResource = new WindowsApi.NETRESOURCEA[]
            {
            new WindowsApi.NETRESOURCEA
            {
                dwType = 1,
                lpRemoteName = address,
                lpProvider = null,
                lpLocalName = letterUnit
            }
            };

            int ret = WindowsApi.WNetAddConnection2A(myNetResource, password, user, 1);

            // A nonzero code means the mapping failed. The log records the code, letter, address
            // and user, but not the password.
            if (ret != 0)
            {
                Utility_Events.SavePathLogs("Falha na tentativa de mapear unidade de rede\n" +
                    $"  Codigo de erro: {ret}\n" +
                    $"  Drive: {letterUnit}\n" +
                    $"  Endereço: {address}\n" +
                    $"  Usuário: {user}" + "\n\nPara pesquisar sobre o codigo de erro acesse https://docs.microsoft.com/pt-br/windows/win32/debug/system-error-codes"
                    , "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Error, "NetWorkMap");
            }
        }

        public void NetWorkUnMap()
        {
            // This covers every network drive on the machine, not only those this class mapped.
            var networkDrivesLetter = DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Network).ToList();

            foreach (var driveInfo in networkDrivesLetter)
            {
                // A name such as "Z:\" is cut to "Z:". The force flag disconnects the drive even
                // when it has open files.
                WindowsApi.WNetCancelConnection2A(driveInfo.Name.Substring(0, 2), 0, true);
            }
        }

        /// <summary>
        /// The thresholds are checked from highest to lowest, so the first one that matches wins. A
        /// release of 461814, for example, passes 461808 and returns "4.7.2".
        /// </summary>
        private string GetDotNetVersion_ByRelease(int release)
        {
            if (release >= 528040)
                return "4.8 or later";

            if (release >= 461808)
                return "4.7.2";

            if (release >= 461308)
                return "4.7.1";

            if (release >= 460798)
                return "4.7";

            if (release >= 394802)
                return "4.6.2";

            if (release >= 394254)
                return "4.6.1";

            if (release >= 393295)
                return "4.6";

            if (release >= 379893)
                return "4.5.2";

            if (release >= 378675)
                return "4.5.1";

            if (release >= 378389)
                return "4.5";

            return "No 4.5 or later version detected";
        }
    }
}
