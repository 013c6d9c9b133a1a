/*
 * Defines two connection states; Disconnected is zero, so it is the default value.
 */
namespace NorroZa.Common;

public enum ConnectionStatus
{
    Disconnected = 0,
    Connected = 1,
}
