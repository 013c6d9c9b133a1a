// Stands in for ConnectingFailedEventArgs of the MQTTnet.Extensions.ManagedClient package
// (MQTTnet 4), which is not published for MQTTnet 5.
namespace MQTTnet.Extensions.ManagedClient;

public sealed class ConnectingFailedEventArgs : EventArgs
{
    public ConnectingFailedEventArgs(Exception exception)
    {
        Exception = exception;
    }

    /// <summary>
    /// Why the connect failed (with MQTTnet 5 mostly an MqttConnectingFailedException or a socket error).
    /// </summary>
    public Exception Exception { get; }
}
