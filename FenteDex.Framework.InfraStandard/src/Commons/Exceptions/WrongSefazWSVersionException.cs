/*
 * Exception type with no message of its own, so Message gives Exception's default text; callers
 * tell it apart only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
	[Serializable]
	public class WrongSefazWSVersionException : Exception
	{
	    public WrongSefazWSVersionException()
		{}

		// This constructor is needed for serialization.
		protected WrongSefazWSVersionException(SerializationInfo info, StreamingContext context)
		{ }
	}
}
