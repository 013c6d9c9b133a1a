/*
 * Two exception types for login: a general one and one for cloud login. Each offers the three
 * usual constructors, so callers can catch cloud failures apart from other login errors.
 */
using System;

namespace Artemis.GuiComponents.Common.Exceptions
{
    public class LoginGeneralException : Exception
    {
        public LoginGeneralException()
        {

        }

        public LoginGeneralException(string message)
            : base(message)
        {
            
        }

        public LoginGeneralException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    /// <summary>
    /// Separate from LoginGeneralException and not derived from it, so catching one does not catch
    /// the other.
    /// </summary>
    public class LoginCloudException : Exception
    {
        public LoginCloudException()
        {

        }

        public LoginCloudException(string message)
            : base(message)
        {

        }

        public LoginCloudException(string messag, Exception innerException)
            : base(messag, innerException)
        {

        }
    }
}
