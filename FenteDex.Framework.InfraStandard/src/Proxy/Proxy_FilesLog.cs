/*
 * Pairs an integer id with a directory held as DirectoryInfo.
 */
using System.IO;

namespace FenteDex.Framework.InfraStandard.Proxy
{
	public class Proxy_FilesLog
	{
		public int Id { get; set; }
		public DirectoryInfo Dir { get; set; }
	}
}
