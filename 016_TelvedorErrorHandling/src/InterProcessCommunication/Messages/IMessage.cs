/*
 * Marks pipe messages with the kind of action they request.
 */
using MessagePack;

namespace Telvedor.ErrorHandling.InterProcessCommunication.Messages;

public interface IMessage
{
    MessageType MessageType { get; }
}
