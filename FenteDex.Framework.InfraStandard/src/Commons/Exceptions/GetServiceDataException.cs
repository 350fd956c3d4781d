/*
 * Exception raised when no service address is found for a given service, state, model and
 * environment; its message names all four.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    [Serializable]
    public class GetServiceDataException : Exception
    {
        private const string ErrorMessage = "A url de comunicação com o serviço {0} para a U.F.: {1}, modelo: {2} e ambiente {3}({4}), não foi encontrada! \nEntre em contato com o SUPORTE.";

        /// <summary>
        /// ambiente 1 shows as "Produção" and any other number as "Homologação", with the number
        /// following in parentheses, so 2 gives "Homologação(2)".
        /// </summary>
        public GetServiceDataException(string servico, string uf, string modelo, int ambiente)
            : base(string.Format(ErrorMessage, servico, uf, modelo, ambiente == 1 ? "Produção" : "Homologação", ambiente))
        {
        }

        protected GetServiceDataException(SerializationInfo info, StreamingContext context)
        { }
    }
}
