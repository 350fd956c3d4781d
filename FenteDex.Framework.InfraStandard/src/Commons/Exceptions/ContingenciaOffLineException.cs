/*
 * An exception type with no members of its own. Its constructors forward the message and inner
 * exception to Exception, so callers can catch this failure apart from others.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    public class ContingenciaOffLineException : Exception
    {
        public ContingenciaOffLineException()
            : base()
        {
        }

        public ContingenciaOffLineException(string message)
            : base(message)
        {
        }

        public ContingenciaOffLineException(string message, Exception innerexception)
            : base(message, innerexception)
        {
        }

        protected ContingenciaOffLineException(SerializationInfo info, StreamingContext context)
            : base()
        {
        }
    }
}
