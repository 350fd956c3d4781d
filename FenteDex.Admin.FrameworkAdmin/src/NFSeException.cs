using System;
using System.Runtime.Serialization;

namespace FenteDex.Admin.FrameworkAdmin
{
    public class NFSeException : Exception
    {
        public string Message { get; set; }
        /// <summary>
        /// The text is kept in this type's own Message with the prefix "NFSe: ". base() receives
        /// the same text.
        /// </summary>
        public NFSeException(string message) : base($"NFSe: {message}")
        {
            Message = $"NFSe: {message}";
        }

        /// <summary>isRefaz: the server asks for the same request to be sent again.</summary>
        public NFSeException(string message, bool isRefaz) : this(message)
        {
            IsRefaz = isRefaz;
        }

        public bool IsRefaz { get; }

        protected NFSeException(SerializationInfo info, StreamingContext context) : base()
        {
        }
    }
}
