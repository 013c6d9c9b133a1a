/*
 * Exception for ranking errors; it carries only a message.
 */
using System;

namespace Olympus.ComponentLibrary.Common.Exceptions
{
    public class RankingException : Exception
    {
        public RankingException(string message) : base(message) { }
    }
}
