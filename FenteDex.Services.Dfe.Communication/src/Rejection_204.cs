using System;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// This exception is thrown to indicate the Srttus field has a value 204 - Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso
    /// </summary>
    [Serializable]
    public class Rejection_204 : Exception
    {
        // Summary:
        //     Initializes a new instance of the FenteDex.Services.Dfe.Communication.Rejection_204
        //     class.
        public Rejection_204() { }


        // Summary:
        //     Initializes a new instance of the FenteDex.Services.Dfe.Communication.Rejection_204
        //     class with a specified error message.
        //
        // Parameters:
        //   message:
        //     The message that describes the error.
        public Rejection_204(string message) : base(message) { }


        // Summary:
        //     Initializes a new instance of the FenteDex.Services.Dfe.Communication.Rejection_204
        //     class with a specified error message and a reference to the inner exception
        //     that is the cause of this exception.
        //
        // Parameters:
        //   message:
        //     The error message that explains the reason for the exception.
        //
        //   inner:
        //     The exception that is the cause of the current exception. If the innerException
        //     parameter is not null, the current exception is raised in a catch block that
        //     handles the inner exception.
        public Rejection_204(string message, Exception inner) : base(message, inner)
        {
        }


        //
        // Summary:
        //     Initializes a new instance of the FenteDex.Services.Dfe.Communication.Rejection_204
        //     class with serialized data.
        //
        // Parameters:
        //   info:
        //     The System.Runtime.Serialization.SerializationInfo that holds the serialized
        //     object data about the exception being thrown.
        //
        //   context:
        //     The System.Runtime.Serialization.StreamingContext that contains contextual information
        //     about the source or destination.
        protected Rejection_204(System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
        { }
    }
}
