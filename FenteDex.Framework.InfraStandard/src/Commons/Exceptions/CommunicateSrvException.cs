/*
 * Exception for failures talking to a server; it carries only the message given to its public
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    public class CommunicateSrvException : Exception
    {
        public CommunicateSrvException(string message)
            : base(message)
        { }

        protected CommunicateSrvException(SerializationInfo info, StreamingContext context){ }

    }



}
