/*
 * Query body of two long codes and a date held as text.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_ConsultarInfoDFe_Req
    {
        public long codigoEstabelecimento { get; set; }
        public long codigoAutorizacao { get; set; }
        public string dataAutorizacao { get; set; }
    }
}
