/*
 * An exception type that must be created with a message. It offers no parameterless constructor.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    public class InconsistentDataBaseException : Exception
    {
        public InconsistentDataBaseException(string message)
            : base(message)
        { }

        public InconsistentDataBaseException(string message, Exception inner)
            : base(message, inner)
        { }

        /// <summary>
        /// Rebuilds the message and inner exception from serialized data through the base Exception
        /// constructor.
        /// </summary>
        protected InconsistentDataBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

}
