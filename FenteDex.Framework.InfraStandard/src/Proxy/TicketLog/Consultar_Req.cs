/*
 * Query built from a receipt's value, date-time text and volume. The authorization number is
 * nullable, so it can be left empty.
 */
namespace FenteDex.Framework.InfraStandard.Proxy.TicketLog
{
	public class Consultar_Req
	{
		public long codigoEstabelecimento { get; set; }
		public double valorCupom { get; set; }
		public string dataHoraCupom { get; set; }
		public double volumeAbastecido { get; set; }
		public long? numeroAutorizacao { get; set; }

	}
}
