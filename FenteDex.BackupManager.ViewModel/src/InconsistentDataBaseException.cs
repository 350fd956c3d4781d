/*
 * Exception that signals an inconsistent database; its message, inner-exception and serialization
 * constructors pass straight through to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.BackupManager.ViewModel
{
	public class InconsistentDataBaseException : Exception
	{
		public InconsistentDataBaseException(string message) : base(message)
		{
		}

		public InconsistentDataBaseException(string message, Exception inner) : base(message, inner)
		{
		}

		protected InconsistentDataBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
