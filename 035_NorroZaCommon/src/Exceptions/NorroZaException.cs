/*
 * Defines a general exception type that carries a message and can wrap the exception that caused
 * it.
 */
using System;

namespace NorroZa.Common.Exceptions
{
    public class NorroZaException : Exception
    {
        public NorroZaException(string message)
            : base(message)
        {
        }

        public NorroZaException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
