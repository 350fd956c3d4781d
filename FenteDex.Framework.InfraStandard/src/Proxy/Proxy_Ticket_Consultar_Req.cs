/*
 * Query body where amounts are double and numeroAutorizacao alone is nullable, so it can be left
 * unset.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_Consultar_Req
    {
        public long codigoEstabelecimento { get; set; }
        public double valorCupom { get; set; }
        public string dataHoraCupom { get; set; }
        public double volumeAbastecido { get; set; }
        public long? numeroAutorizacao { get; set; }
    }
}
