/*
 * Request naming one authorization by establishment code, authorization code and a date string.
 */
namespace FenteDex.Framework.InfraStandard.Proxy.TicketLog
{
	public class ConsultarInfoDFe_Req
	{
		public long codigoEstabelecimento { get; set; }
		public long codigoAutorizacao { get; set; }
		public string dataAutorizacao { get; set; }
	}
}
