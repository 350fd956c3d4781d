/*
 * Boleto error whose hiding Message adds a "BOLETO: " prefix; read through an Exception reference,
 * Message stays unprefixed.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Admin.Framework
{
    public class BoletoException : Exception
    {
        public new string Message { get; set; }

        public BoletoException(string message) : base(message)
        {
            this.Message = $"BOLETO: {message}";
        }

        protected BoletoException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
