/*
 * Exception type that carries only the message passed to its constructor, so callers can catch
 * this case separately.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
	[Serializable]
	public class WrongSGVersionException : Exception
	{
		public WrongSGVersionException(string message)
			: base(message)
		{}

		// This constructor is needed for serialization.
		protected WrongSGVersionException(SerializationInfo info, StreamingContext context) { }
	}
}
