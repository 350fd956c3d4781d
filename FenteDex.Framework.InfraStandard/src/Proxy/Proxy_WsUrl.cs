/*
 * Pairs a service URL with a flag saying whether it is running.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
	public class Proxy_WsUrl
	{
		public string Url { get; set; }
		public bool IsRunning { get; set; }
	}
}
