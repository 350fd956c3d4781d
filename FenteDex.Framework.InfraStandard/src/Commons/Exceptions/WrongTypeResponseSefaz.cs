using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    /// <summary>
    /// Tipo inesperado de resposta do serviço da SEFAZ
    /// </summary>
    [Serializable]
    public class WrongTypeResponseSefaz : Exception
    {
        /// <summary>
        /// Request and Response keep the raw XML of the exchange, because the fixed base message
        /// says nothing about what was actually returned.
        /// </summary>
        public string Request { get; set; }

        public string Response { get; set; }

        /// <summary>
        /// Inicialize a nova instancia
        /// </summary>
        /// <param name="request">XML da requisição</param>
        /// <param name="response">XML da resposta</param>
        /// <param name="innerexception">Exceção atual</param>
        public WrongTypeResponseSefaz(string request, string response, Exception innerexception)
            : base("Tipo inesperado de resposta retornado pelo serviço da SEFAZ!", innerexception)
        {
            // Both values are stored exactly as given, and null is accepted. The original failure
            // stays reachable through InnerException.
            this.Request = request;
            this.Response = response;
        }

        // This constructor is needed for serialization.
        protected WrongTypeResponseSefaz(SerializationInfo info, StreamingContext context) { }
    }
}
