/*
 * Response carrying one long code, which is 0 when never set.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_Consultar_Resp 
    {
        public long codigoAutorizacao { get; set; }
    }
}
