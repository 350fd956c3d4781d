/*
 * Event record for display: protocol, sequence, type code, description and correction text, with
 * nullable send and receipt times that stay null when unknown.
 */
using System;

namespace FenteDex.Framework.DFe.Modelo
{
	public class EventosViewModel
	{
		public string Protocolo { get; set; }

		public int SequenciaEvento { get; set; }

		public DateTime? DataHoraEnvio { get; set; }

		public DateTime? DataHoraRecibimento { get; set; }

		public int TipoEvento { get; set; }

		public string Descricao { get; set; }

		public string Correcao { get; set; }
	}
}
