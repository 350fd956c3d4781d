/*
 * Response shape holding company identity strings and a nested address object. No JSON attributes
 * are set, so each property name is the key it maps to.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Ticket_ConsultarInfoDFe_Resp 
    {
        public string cnpj { get; set; }
        public string razaoSocial { get; set; }
        public string inscricaoEstadual { get; set; }
        public string cfop { get; set; }
        /// <summary>
        /// Stays null unless set, so read it with a null check.
        /// </summary>
        public Proxy_Ticket_ConsultarInfoDFe_Endereco_Resp endereco { get; set; }
    }

    public class Proxy_Ticket_ConsultarInfoDFe_Endereco_Resp
    {
        public string logradouro { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        /// <summary>
        /// CEP and IBGE code are strings, so leading zeros are kept.
        /// </summary>
        public string cep { get; set; }
        public string codigoIbge { get; set; }
    }
}
