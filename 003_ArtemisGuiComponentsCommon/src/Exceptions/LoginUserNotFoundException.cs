/*
 * Exception thrown when a login user cannot be found, with the three usual constructors: none, a
 * message, or a message plus an inner exception.
 */
using System;

namespace Artemis.GuiComponents.Common.Exceptions
{
    public class LoginUserNotFoundException : Exception
    {
        public LoginUserNotFoundException()
        {

        }

        public LoginUserNotFoundException(string message)
            : base(message)
        {
            
        }

        public LoginUserNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
