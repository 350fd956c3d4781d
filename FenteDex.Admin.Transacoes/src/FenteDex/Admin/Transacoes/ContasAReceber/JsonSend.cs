/*
 * Holds an XML string with user and password strings, without any logic.
 */
namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public class JsonSend
    {
        public string xml { get; set; }

        public string usuario { get; set; }

        public string senha { get; set; }
    }
}
