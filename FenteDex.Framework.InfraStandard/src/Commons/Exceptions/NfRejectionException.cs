/*
 * Exception for a rejection; it keeps the numeric code and the reason as properties and joins them
 * in the message.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
	public class NfRejectionException : Exception
	{		
		public int cStat { get; private set; }
		public string Motivo { get; private set; }

		/// <summary>
		/// For example, (204, "abc") gives the message "204 - abc".
		/// </summary>
		public NfRejectionException(int cstat, string motivo)
			: base(string.Format("{0} - {1}", cstat, motivo))
		{
			this.cStat = cstat;
			this.Motivo = motivo;
		}

		protected NfRejectionException(SerializationInfo info, StreamingContext context) { }
	}
}
