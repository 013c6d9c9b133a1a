/*
 * The single pipe message shape. Add messages fill only BravorioRaisedError, Remove messages only
 * BravorioErrorCode, and the other stays null.
 */
using System;
using MessagePack;

namespace Telvedor.ErrorHandling.InterProcessCommunication.Messages;

[Serializable]
public class TelvedorErrorForwarderMessage : IMessage
{
    public MessageType MessageType { get; set; }
    public BravorioErrorCode? BravorioErrorCode { get; set; }
    public BravorioRaisedError? BravorioRaisedError { get; set; }
}
