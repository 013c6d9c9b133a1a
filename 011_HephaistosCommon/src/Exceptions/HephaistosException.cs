/*
 * Common base exception; a catch for this type also catches derived exceptions such as the one
 * below.
 */
using System;

namespace Hephaistos.Common.Exceptions
{
    public class HephaistosException : Exception
    {
        public HephaistosException(string message)
            : base(message)
        {
        }

        public HephaistosException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
