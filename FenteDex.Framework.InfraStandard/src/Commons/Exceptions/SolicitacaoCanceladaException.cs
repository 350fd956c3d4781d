/*
 * Exception for a cancelled request; it takes no message, so Message falls back to Exception's
 * default text.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
	[Serializable]
	public class SolicitacaoCanceladaException : Exception
	{
	    public SolicitacaoCanceladaException()
		{}

		// This constructor is needed for serialization.
		protected SolicitacaoCanceladaException(SerializationInfo info, StreamingContext context)
		{ }
	}
}
