/*
 * Error payload: an array of entries, each with code, property and detail strings. The array is
 * null until set.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_Errors
    {
        public Proxy_Ticket_ErrorsGenericos[] erros { get; set; }
    }

    public class Proxy_Ticket_ErrorsGenericos 
    {
        public string codigo { get; set; }
        public string propriedade { get; set; }
        public string detalhe { get; set; }
    }
}
