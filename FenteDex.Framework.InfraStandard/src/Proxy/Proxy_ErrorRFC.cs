using System.Collections.Generic;

namespace FenteDex.Framework.InfraStandard.Proxy
{
	/// <summary>
	/// Problem-details error body (RFC 7807) that the bank PIX APIs return, with the list of
	/// violated fields.
	/// </summary>
	public class Proxy_ErrorRFC
	{
		public string type { get; set; }
		public string title { get; set; }
		public string status { get; set; }
		public string detail { get; set; }
		public string correlationId { get; set; }
		public List<Proxy_RFC_Violacoes> violacoes { get; set; } = new List<Proxy_RFC_Violacoes>();
	}
}
