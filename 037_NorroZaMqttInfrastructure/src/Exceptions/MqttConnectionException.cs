/*
 * Plain exception type whose single constructor passes its message straight to Exception.
 */
using System;

namespace NorroZa.Mqtt.Infrastructure.Exceptions;

public class MqttConnectionException : Exception
{
    public MqttConnectionException(string message) : base(message)
    {
    }
}
