/*
 * Response with CNPJ, company name, state registration, CFOP and a nested address object.
 */
namespace FenteDex.Framework.InfraStandard.Proxy.TicketLog
{
	public class ConsultarInfoDFe_Resp
	{
		public string cnpj { get; set; }
		public string razaoSocial { get; set; }
		public string inscricaoEstadual { get; set; }
		public string cfop { get; set; }
		public Proxy_Ticket_ConsultarInfoDFe_Endereco_Resp endereco { get; set; }
	}
}
