/*
 * Exception type whose only constructor forwards its message to Exception, adding no data.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Exceptions;

public class InvalidConnectionStatusCompositeKeyException : Exception
{
    public InvalidConnectionStatusCompositeKeyException(string message) : base(message)
    {
    }
}
