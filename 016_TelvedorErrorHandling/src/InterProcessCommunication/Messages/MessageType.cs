/*
 * Add raises the carried error on the receiver; Remove clears it.
 */
namespace Telvedor.ErrorHandling.InterProcessCommunication.Messages;

public enum MessageType
{
    TelvedorWarningAdd = 1,
    TelvedorWarningRemove = 2,
}
