/*
 * Exception for competition event errors; it carries only a message.
 */
using System;

namespace Olympus.ComponentLibrary.Common.Exceptions
{
    public class CompetitionEventException : Exception
    {
        public CompetitionEventException(string message) : base(message) { }
    }
}
