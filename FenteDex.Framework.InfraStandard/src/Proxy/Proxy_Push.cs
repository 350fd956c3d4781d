/*
 * Holds contact data for a person: first name, surname, document, email and phone.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Push
    {
        public string Nome { get; set; }
        public string SobreNome { get; set; }
        public string Documento { get; set; }
        public string EmailAddress { get; set; }
        public string Telefone { get; set; }
    }
}
