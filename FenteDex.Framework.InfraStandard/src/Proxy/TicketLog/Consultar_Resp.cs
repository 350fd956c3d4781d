/*
 * Response carrying only the authorization code as a long.
 */
namespace FenteDex.Framework.InfraStandard.Proxy.TicketLog
{
	public class Consultar_Resp
	{
		public long codigoAutorizacao { get; set; }

	}
}
