using System;

namespace NorroZa.Common.Exceptions
{
    /// <summary>
    /// Thrown when an update reply cannot be parsed; it derives from Exception, not
    /// NorroZaException.
    /// </summary>
    public class BravorioUpdateCommunicationResponseParseException : Exception
    {
        public BravorioUpdateCommunicationResponseParseException(string message)
            : base(message)
        {
        }

        public BravorioUpdateCommunicationResponseParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
