using System;
using System.Runtime.Serialization;

namespace FenteDex.Admin.FrameworkAdmin
{
    public class BoletoException : Exception
    {
        public string Message { get; set; }
        /// <summary>
        /// The text is kept in this type's own Message with the prefix "BOLETO: ". base() receives
        /// the same text.
        /// </summary>
        public BoletoException(string message) : base($"BOLETO: {message}")
        {
            Message = $"BOLETO: {message}";
        }

        protected BoletoException(SerializationInfo info, StreamingContext context) : base()
        {
        }
    }
}
