/*
 * Exception for authorization failures, with the three usual constructors: none, a message, or a
 * message plus an inner exception.
 */
using System;

namespace Artemis.GuiComponents.Common.Exceptions
{
    public class AuthorizationException : Exception
    {
        public AuthorizationException()
        {

        }

        public AuthorizationException(string message)
            : base(message)
        {
            
        }

        public AuthorizationException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
