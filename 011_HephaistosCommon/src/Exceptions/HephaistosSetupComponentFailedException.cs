/*
 * Distinct subtype of the base exception, so callers can catch it on its own or together with its
 * parent type.
 */
using System;

namespace Hephaistos.Common.Exceptions
{
    public class HephaistosSetupComponentFailedException : HephaistosException
    {
        public HephaistosSetupComponentFailedException(string message)
            : base(message)
        {
        }

        public HephaistosSetupComponentFailedException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
