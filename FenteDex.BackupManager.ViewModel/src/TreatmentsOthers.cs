/*
 * Helper routines for hashing files, detecting the .NET and operating system versions, formatting
 * sizes, checking internet access, mapping a network share to a drive letter and rewriting the
 * executable's connection string. The methods share no state. NetWorkMap calls NetWorkUnMap before
 * it maps, and GetDotNetVersion relies on GetDotNetVersion_ByRelease to turn the registry release
 * number into a version name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Configuration;
using System.Data.Common;
using Microsoft.Win32;
using FenteDex.BackupManager.ViewModel.Auxiliary;

namespace FenteDex.BackupManager.ViewModel
{
	public class TreatmentsOthers
	{
		public TreatmentsOthers()
		{

		}

		public string CalcularHash<T>(string fileFullName) where T : HashAlgorithm
		{
			// The hash algorithm is created from the full type name of T, and the digest becomes
			// lowercase hex without dashes, e.g. bytes AB-CD give "abcd".
			using (var alg = HashAlgorithm.Create(typeof(T).ToString()))
			using (var stream = File.OpenRead(fileFullName))
			{
				return BitConverter.ToString(alg.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
			}
		}

		public string GetDotNetVersion()
		{
			var result = "";
			// Reads the Release value from the 32-bit registry view; a missing key or value yields
			// the "not detected" text instead of a version.
			using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
			{
				result = ".NET Framework Version" + (key != null && key.GetValue("Release") != null ? ": " + GetDotNetVersion_ByRelease((int)key.GetValue("Release")) : " 4.5 ou posterior não detectada");
			}

			return result;
		}

		/// <summary>
		///     Returns the human-readable file size for an arbitrary, 64-bit file size
		/// </summary>
		public string GetFileSizeSuffix(long value, int decimalPlaces = 1)
		{
			string result;

			string[] sizeSuffixes =
			{
				"bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB"
			};

			if (decimalPlaces < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(decimalPlaces));
			}

			if (value < 0L)
			{
				// A negative size is formatted as its magnitude with a leading minus sign.
				result = "-" + GetFileSizeSuffix(-value, decimalPlaces);
			}
			else if (value == 0L)
			{
				result = string.Format("{0:n" + decimalPlaces + "} bytes", 0);
			}
			else
			{
				// mag is the power of 1024, which indexes sizeSuffixes, e.g. 1536 gives mag = 1 and
				// adjustedSize = 1.5, shown as "1.5 KB".
				var mag = (int)Math.Log(value, 1024);
				var adjustedSize = (decimal)value / (1L << (mag * 10));
				// A value that would round to 1000 or more moves up one unit, e.g. 1,048,000 bytes
				// gives 1023.4 KB, which is shown as 1.0 MB instead.
				if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
				{
					mag += 1;
					adjustedSize /= 1024;
				}

				result = string.Format("{0:n" + decimalPlaces + "} {1}", adjustedSize, sizeSuffixes[mag]);
			}

			return result;
		}

		public string GetOSVersion()
		{
			var result = "";
			using (var mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
			{
				var moc = mos.Get();
				if (moc != null)
				{
					// If the query returns several objects, the caption of the last one wins.
					foreach (var o in moc)
					{
						var mo = (ManagementObject)o;
						result = mo["Caption"].ToString() + " - " + mo["OSArchitecture"].ToString();
					}
				}
			}

			result = result.Replace("NT 5.1.2600", "XP");
			result = result.Replace("NT 5.2.3790", "Server 2003");
			return result;
		}

		public bool IsHasInternetConnection(FileConfiguration fileConfiguration)
		{
			try
			{
				int desc;
				// The WinINet connected-state check fails fast when there is no network. Otherwise
				// a request to the 204 endpoint through the configured proxy confirms real access,
				// and any exception means false.
				if (!WindowsApi.InternetGetConnectedState(out desc, 0))
				{
					return false;
				}

				var client = new WebClient
				{
					Proxy = new InternetProxy(fileConfiguration)
				};

				using (client)
				using (client.OpenRead("http://google.com/generate_204"))
				{
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		public void NetWorkMap(string user, string password, string address, TreatmentsFiles treatFiles)
		{
			NetWorkUnMap();

			// First throws if GetLastAvailableDriveLetter yields no letters, so the method then
			// ends with an exception instead of a log entry.
			var drive = (from a in treatFiles.GetLastAvailableDriveLetter() select a).First();

			// An empty user or password is passed to the Windows call as null.
			if (user == string.Empty) user = null;
			if (password == string.Empty) password = null;

			var res = new[]
			{
				new WindowsApi.NETRESOURCEA
				{
					dwType = 1,
					lpRemoteName = address,
					lpProvider = null,
					lpLocalName = drive
				}
			};

			int x;
			// A nonzero return is a Win32 error code; it is logged, not thrown, so callers cannot
			// tell that the mapping failed.
			if ((x = WindowsApi.WNetAddConnection2A(res, password, user, 1)) != 0)
			{
				Events.EvtLog.WriteEntry("Falha na tentativa de mapear unidade de rede\n" +
										 $"  Codigo de erro: {x}\n" +
										 $"  Drive: {drive}\n" +
										 $"  Endereço: {address}\n" +
										 $"  Usuário: {user}\n\n" +
										 "Para pesquisar sobre o codigo de erro acesse https://docs.microsoft.com/pt-br/windows/win32/debug/system-error-codes", EventLogEntryType.Error);
			}
		}

		public void NetWorkUnMap()
		{
			foreach (var dv in DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Network))
			{
				// Drive names such as "Z:\" are cut to "Z:" for the cancel call, and the true
				// argument forces the disconnection even when files are open.
				WindowsApi.WNetCancelConnection2A(dv.Name.Substring(0, 2), 0, true);
			}
		}

		public void UpdateAppSettings(string server, string user, string password, string database)
		{
			// Utilizando o arquivo de configuração do executável
			var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			var section = config.ConnectionStrings;
			// Both entries are removed before the single new BeltaDex entry is added, and
			// RefreshSection makes later ConfigurationManager reads see the saved file.
			section.ConnectionStrings.Remove("BeltaDex");
			section.ConnectionStrings.Remove("LocalSqlServer");
			var builder = new DbConnectionStringBuilder { { "data source", server }, { "initial catalog", database }, { "user id", user }, { "password", password } };
			section.ConnectionStrings.Add(new ConnectionStringSettings("BeltaDex", builder.ConnectionString, "System.Data.SqlClient"));
			config.Save(ConfigurationSaveMode.Modified);
			ConfigurationManager.RefreshSection("connectionStrings");
		}

		private string GetDotNetVersion_ByRelease(int release)
		{
			// Thresholds are checked from the highest down, so the first match names the newest
			// version, e.g. 461814 returns "4.7.2".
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
			// This code should never execute. A non-null release key should mean
			// that 4.5 or later is installed.
			return "No 4.5 or later version detected";
		}
	}
}
