/*
 * Loyalty transaction record holding ids, attendant, voucher, generation date, document link and
 * total, plus customer and company entities and lists of events, items and payments. Each
 * Proxy_Fidelidade_Eventos keeps the request and response JSON of one exchange. CodigoAutenticacao
 * picks an authentication reference out of Eventos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy.Utilitarios
{
	public class Proxy_Fidelidade
	{
		public string id { get; set; }
		public string idNF { get; set; }
		public enum_ProgramaFidelidade idFidelidade { get; set; }
		public string CodigoAtendente { get; set; }
		public string CodigoVoucher { get; set; }
		public DateTime DataGeracao { get; set; }
		public string NomeAtendente { get; set; }
		public string LinkDocumento { get; set; }
		public float ValorTotal { get; set; }
		public Proxy_Fidelidade_Entidade Cliente { get; set; }
		public Proxy_Fidelidade_Entidade Empresa { get; set; }
		public List<Proxy_Fidelidade_Eventos> Eventos { get; set; }
		public List<Proxy_Fidelidade_Itens> Itens { get; set; }
		public List<Proxy_Fidelidade_Pagamentos> Pgtos { get; set; }

		/// <summary>
		/// Returns the IdRef of the first event whose Status equals status, which defaults to
		/// Validacao. If no event matches, it returns the first event's IdRef, and with no events
		/// it returns an empty string. Example: with events whose statuses are X then Validacao,
		/// the default call returns the second event's IdRef. Eventos must be non-null, or the
		/// first LINQ call throws.
		/// </summary>
		public string CodigoAutenticacao(enum_ProgramaFidelidade_Evento status = enum_ProgramaFidelidade_Evento.Validacao)
		{
			var evento = Eventos.FirstOrDefault(a => a.Status == status);

			if (evento != null) return evento.IdRef;
			// Any() runs first, so FirstOrDefault here cannot return null.
			if (Eventos.Any()) return Eventos.FirstOrDefault().IdRef;


			return string.Empty;
		}
	}

	public class Proxy_Fidelidade_Eventos
	{
		public DateTime DataHoraEvento { get; set; }
		public enum_ProgramaFidelidade_Evento Status { get; set; }
		public string IdRef { get; set; }
		// Json Enviado ao Varejo Fidelidade
		public string jsonReq { get; set; }
		// Json Retornado pelo veio  Varejo Fidelidade
		public string jsonResp { get; set; }
		public int ContadorEventos { get; set; }
	}

	/// <summary>
	/// Per-payment amounts: gross, AD, net and a parameter value tied to the discount type eTipo.
	/// </summary>
	public class Proxy_Fidelidade_Pagamentos
	{
		public enum_BeltaDex_TiposDescontos eTipo { get; set; }
		public enum_BeltaDex_FormasPgto eFpgto { get; set; }
		public string CodigoProduto { get; set; }
		public float ValorBruto { get; set; }
		public float ValorAD { get; set; }
		public float ValorLiquido { get; set; }
		public float ValorParamTipo { get; set; }
	}
}
