using System;
using System.Runtime.Serialization;

namespace FenteDex.Admin.FrameworkAdmin
{
    public class BoletoException : Exception
    {
        public string Message { get; set; }
        /// <summary>
        /// The text is kept in this type's own Message with the prefix "BOLETO: ". base() receives
        /// none.
        /// </summary>
        public BoletoException(string message) : base()
        {
            Message = $"BOLETO: {message}";
        }

        protected BoletoException(SerializationInfo info, StreamingContext context) : base()
        {
        }
    }
}
