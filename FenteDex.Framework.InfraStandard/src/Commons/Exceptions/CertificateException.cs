/*
 * Two exception types for certificate problems, one for expiry and one general; each is built from
 * a message that Exception.Message then returns.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    [Serializable]
    public class CertificateExpirationException : Exception
    {
        public CertificateExpirationException(string message)
            : base(message)
        { }

        protected CertificateExpirationException(SerializationInfo info, StreamingContext context) { }

    }
    [Serializable]
    public class CertificateException : Exception
    {
        public CertificateException(string message)
            : base(message)
        { }

        protected CertificateException(SerializationInfo info, StreamingContext context) { }

    }

}
