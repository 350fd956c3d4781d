/*
 * Upload request that repeats the establishment, authorization and date fields, then adds one file
 * with its original name, Base64 content and MD5 hash string.
 */
namespace FenteDex.Framework.InfraStandard.Proxy.TicketLog
{
	public class ConsultarUpload_Req
	{
		public long codigoEstabelecimento { get; set; }
		public long codigoAutorizacao { get; set; }
		public string dataAutorizacao { get; set; }
		public ConsultarUpload_Arquivo_Req arquivo { get; set; }
	}

	public class ConsultarUpload_Arquivo_Req
	{
		public string nomeOriginal { get; set; }
		public string base64Encode { get; set; }
		public string MD5hash { get; set; }
	}
}
