/*
 * NFSe error whose hiding Message adds an "NFSe: " prefix; through an Exception reference, Message
 * stays unprefixed.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Admin.Framework
{
    public class NFSeException : Exception
    {
        public new string Message { get; set; }

        public NFSeException(string message) : base(message)
        {
            this.Message = $"NFSe: {message}";
        }

        protected NFSeException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
