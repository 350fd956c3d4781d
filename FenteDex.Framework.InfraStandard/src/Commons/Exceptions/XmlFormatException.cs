/*
 * Three exception types with the same shape, a parameterless constructor and one taking a message;
 * they differ only in the type that callers catch.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    public class DocumentException : Exception
    {
        public DocumentException() { }
        public DocumentException(string message) : base(message) { }
    }

    public class XmlFormatException : Exception
    {
        public XmlFormatException() { }
        public XmlFormatException(string message) : base(message) { }
    }
    public class DefaultException : Exception
    {
        public DefaultException() { }
        public DefaultException(string message) : base(message) { }
    }
}
