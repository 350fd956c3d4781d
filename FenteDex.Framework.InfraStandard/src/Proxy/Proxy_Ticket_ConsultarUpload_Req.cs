/*
 * Upload query body: the same two codes and date as the info query, plus a nested file object.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_ConsultarUpload_Req
    {
        public long codigoEstabelecimento { get; set; }
        public long codigoAutorizacao { get; set; }
        public string dataAutorizacao { get; set; }
        public Proxy_Ticket_ConsultarUpload_Arquivo_Req arquivo { get; set; }
    }

    public class Proxy_Ticket_ConsultarUpload_Arquivo_Req
    {
        public string nomeOriginal { get; set; }
        /// <summary>
        /// File data and its hash are both carried as strings. Nothing here computes or checks
        /// them.
        /// </summary>
        public string base64Encode { get; set; }
        public string MD5hash { get; set; }
    }
}
